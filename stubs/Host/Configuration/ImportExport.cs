// Stand-in for the host tool's module wrapper generation, import and export (written from how this project calls it).
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.CmnEcuConfigBaseServices.Messages;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EcuConfigurations;

namespace torneTec.CmnEcuConfigBaseServices.Messages
{
    public interface IMessage
    {
        RawMessage ToRawMessage();
    }

    /// <summary>A message of the configuration framework.</summary>
    public class ConfigurationMessage : IMessage
    {
        public ConfigurationMessage(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public RawMessage ToRawMessage()
        {
            var message = new RawMessage(Severity.Error) { ModuleName = "EcuConfigBaseServices" };
            message.AddParameter(Text);
            return message;
        }
    }
}

namespace torneTec.CmnEcuConfigBaseServices
{
    public class ImportExportResult
    {
        public List<IMessage> Messages { get; } = new List<IMessage>();
    }
}

namespace torneTec.SystemDesk.Libraries.EcuConfigurationServices.WrapperEntityImportExport
{
    public enum EnumImportExportResult { Successful, Failed }

    public static class WrapperGenerator
    {
        /// <summary>
        /// Creates the empty module object of the given module interface (e.g. IRte) for a module
        /// definition; null with a message when there is no module class for that interface.
        /// </summary>
        public static object CreateNewModuleClass(string definitionFilename, string definitionReference, Type moduleType,
            ModuleManager moduleManager, out List<IMessage> messages)
        {
            messages = new List<IMessage>();
            Type moduleClass = moduleType.Assembly.GetTypes().FirstOrDefault(
                t => !t.IsAbstract && moduleType.IsAssignableFrom(t) && typeof(Module).IsAssignableFrom(t));
            if (moduleClass == null || string.IsNullOrEmpty(definitionReference))
            {
                messages.Add(new ConfigurationMessage(string.Format("No module class for {0} (definition '{1}', file '{2}').",
                    moduleType.Name, definitionReference, definitionFilename)));
                return null;
            }
            var module = (Module)Activator.CreateInstance(moduleClass, definitionReference.Substring(definitionReference.LastIndexOf('/') + 1));
            module.Manager = moduleManager;
            return module;
        }
    }

    public static class EntityImport
    {
        /// <summary>
        /// Fills the module from what the module configuration stores (its last export) and
        /// registers it with its module manager. Unknown stored containers give messages and Failed.
        /// The last argument is accepted for the host's signature; references are always kept as
        /// qualified names and resolved on demand.
        /// </summary>
        public static EnumImportExportResult Import(ModuleConfiguration moduleConfiguration, IModule module, bool resolveReferences)
        {
            var target = (Module)module;
            target.Configuration = moduleConfiguration;
            target.Manager?.Register(target);
            target.ImportExportResult.Messages.Clear();
            if (moduleConfiguration.Data != null)
            {
                target.Load(moduleConfiguration.Data, target.ImportExportResult.Messages);
            }
            target.Commit();
            return target.ImportExportResult.Messages.Count == 0 ? EnumImportExportResult.Successful : EnumImportExportResult.Failed;
        }
    }

    public static class EntityExport
    {
        /// <summary>Stores the module into the module configuration and updates LastModifiedUtcTime.</summary>
        public static EnumImportExportResult Export(ModuleConfiguration moduleConfiguration, IModule module)
        {
            var source = (Module)module;
            source.Configuration = moduleConfiguration;
            moduleConfiguration.Data = source.Save();
            source.Commit();
            moduleConfiguration.Touch();
            return EnumImportExportResult.Successful;
        }
    }
}
