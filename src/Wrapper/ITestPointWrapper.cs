using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    /// <summary>
    /// Interface for a wrapper of a test point
    /// </summary>
    internal interface ITestPointWrapper
    {
        /// <summary>
        /// Returns or sets the name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Returns or sets the Kind of TestPoint
        /// </summary>
        string TestPointKind { get; set; }

        /// <summary>
        /// Returns the name of the test service this test point is attached to
        /// </summary>
        string TestServiceName { get; }

        /// <summary>
        /// Returns the name of the element this test point is attached to
        /// </summary>
        string ElementName { get; }

        /// <summary>
        /// Returns the name of the swc of the element this test poitn is attached to
        /// </summary>
        string SwcName { get; }

        /// <summary>
        /// Returns wether this test point is mapped to an element or not
        /// </summary>
        bool IsMapped { get; }

        /// <summary>
        /// Returns or sets the test service wrapper this test point wrapper is added to. Null if it is not added to one.
        /// </summary>
        ITestServiceWrapper TestServiceWrapper { get; set; }

        /// <summary>
        /// Returns or sets the test point
        /// </summary>
        IRteInterventionPoint TestPoint { get; set; }

        /// <summary>
        /// Returns or sets the element
        /// </summary>
        IBaseElement Element { get; set; }

        /// <summary>
        /// Declared again so wrappers can define their own equality; list lookups and removals in
        /// BindingList use it.
        /// </summary>
        bool Equals(object obj);
        /// <summary>
        /// Has to agree with Equals, or hashed collections will not find an equal wrapper.
        /// </summary>
        int GetHashCode();

        /// <summary>
        /// Returns the tooltip
        /// </summary>
        string Tooltip { get; }
    }
}
