// Stand-in for the host tool's RTE generation controller and BSW plug-in manager (written from how this project calls them).
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Entities.EcuConfigurations;

namespace torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes
{
    public interface IRteGenerationController
    {
        void UpdateTestPointConfiguration(ref IList<IRteInterventionPoint> testPoints);

        bool CheckTestPointCompatibility(ref IList<IRteInterventionPoint> testPoints);

        void UpdateTornetecRteConfiguration(ModuleConfiguration moduleConfiguration, IRte rte);

        void GenerateRteComponent(ModuleConfiguration moduleConfiguration, IRte rte);
    }

    public interface IBswPluginManager
    {
        void RunBswPlugin(ModuleConfiguration moduleConfiguration, string pluginName);
    }

    /// <summary>Logs each call (stdout and Calls); checks test point compatibility.</summary>
    public class RteGenerationControllerService : IRteGenerationController
    {
        public List<string> Calls { get; } = new List<string>();

        public void UpdateTestPointConfiguration(ref IList<IRteInterventionPoint> testPoints)
        {
            Log("UpdateTestPointConfiguration: " + Names(testPoints));
        }

        /// <summary>
        /// Keeps the points that do not mix Input with Output kinds: the first point of either kind
        /// sets the direction and points of the other kind are dropped; false when any was dropped.
        /// </summary>
        public bool CheckTestPointCompatibility(ref IList<IRteInterventionPoint> testPoints)
        {
            EnumRteInterventionPointKind? direction = testPoints.Select(p => (EnumRteInterventionPointKind?)p.RteInterventionPointKind)
                .FirstOrDefault(k => k == EnumRteInterventionPointKind.Input || k == EnumRteInterventionPointKind.Output);
            List<IRteInterventionPoint> kept = testPoints.Where(p => p.RteInterventionPointKind == direction
                || (p.RteInterventionPointKind != EnumRteInterventionPointKind.Input && p.RteInterventionPointKind != EnumRteInterventionPointKind.Output)).ToList();
            bool compatible = kept.Count == testPoints.Count;
            Log(string.Format("CheckTestPointCompatibility: {0} -> {1}", Names(testPoints), compatible ? "compatible" : "kept " + Names(kept)));
            testPoints = kept;
            return compatible;
        }

        public void UpdateTornetecRteConfiguration(ModuleConfiguration moduleConfiguration, IRte rte)
        {
            Log("UpdateTornetecRteConfiguration: " + Describe(moduleConfiguration, rte));
        }

        public void GenerateRteComponent(ModuleConfiguration moduleConfiguration, IRte rte)
        {
            Log("GenerateRteComponent: " + Describe(moduleConfiguration, rte));
        }

        private static string Names(IEnumerable<IRteInterventionPoint> points) =>
            "[" + string.Join(", ", points.Select(p => p.GetName() + ":" + p.RteInterventionPointKind)) + "]";

        private static string Describe(ModuleConfiguration moduleConfiguration, IRte rte)
        {
            IRteIntervention intervention = rte.RteIntervention;
            return string.Format("{0} ({1}), enabled {2}, {3} services, {4} points, {5} enable signals",
                moduleConfiguration.QualifiedName, moduleConfiguration.DefinitionReference, intervention.RteInterventionEnabled,
                intervention.RteInterventionService.Count, intervention.RteInterventionPoint.Count, intervention.RteInterventionServiceEnable.Count);
        }

        private void Log(string text)
        {
            Calls.Add(text);
            Console.WriteLine("[RteGenerationController] " + text);
        }
    }

    /// <summary>Logs each plug-in run (stdout and Calls).</summary>
    public class BswPluginManagerService : IBswPluginManager
    {
        public List<string> Calls { get; } = new List<string>();

        public void RunBswPlugin(ModuleConfiguration moduleConfiguration, string pluginName)
        {
            string text = string.Format("RunBswPlugin: '{0}' on {1} ({2})", pluginName, moduleConfiguration.QualifiedName, moduleConfiguration.DefinitionReference);
            Calls.Add(text);
            Console.WriteLine("[BswPluginManager] " + text);
        }
    }
}
