using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    /// <summary>
    /// Pairs a testpoint with the model element it watches. Both values are fixed at construction;
    /// Kind and Name are read live from the testpoint, so they follow later changes to it.
    /// </summary>
    internal class TestPointTreeElement
    {
        #region public

        /// <summary>
        /// Kind of a testpoint.
        /// </summary>
        public EnumRteInterventionPointKind Kind { get { return PreTestPoint.RteInterventionPointKind; } }

        /// <summary>
        /// Name of the testpoint.
        /// </summary>
        public string Name { get { return PreTestPoint.GetName(); } }

        /// <summary>
        /// Testpoint that holds the information of the TestPointTreeElement
        /// </summary>
        public IRteInterventionPoint PreTestPoint { get; private set; }

        /// <summary>
        /// Reference to the element, which is managed by this testpoint.
        /// </summary>
        public IBaseElement AssociatedElement { get; private set; }

        #endregion
        #region constructor

        /// <summary>
        /// Constructor of TestPointTreeElement, which adds an testpoint and stores the concerning data.
        /// </summary>
        /// <param name="associated"></param>
        /// <param name="preTestPoint"></param>
        public TestPointTreeElement(IBaseElement associated, IRteInterventionPoint preTestPoint)
        {
            // Neither argument is checked for null. A null testpoint only fails later, when Kind
            // or Name is read.
            PreTestPoint = preTestPoint;
            AssociatedElement = associated;
        }

        #endregion
    }
}
