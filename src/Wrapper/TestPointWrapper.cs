/*
 * Adapts one RTE intervention point for the mapping editor: it exposes the point's name, its kind,
 * the model element it references, and the port, variable and software component names derived
 * from that element. The constructor caches the name, the kind and the resolved element. Setters
 * validate the new value, write it to the intervention point and then call ExportModule on the
 * shared entities wrapper. Invalid or duplicate names are rejected with a warning message rather
 * than an exception. Two wrappers compare equal when they wrap the same intervention point.
 */
using System;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
  internal class TestPointWrapper : ITestPointWrapper
  {
    /// <summary>
    /// Resolved element; when it is null, Tooltip is null and ElementName and SwcName are empty.
    /// </summary>
    private IBaseElement testElement;
    private string name = string.Empty;
    private ITestPointMappingEntitiesWrapper entitiesWrapper;
    private string testPointKind;

    /// <summary>
    /// Without a service wrapper the point starts unmapped. The entities wrapper must be non-null,
    /// since its RteConfiguration is read at once.
    /// </summary>
    internal TestPointWrapper(IRteInterventionPoint testPoint, ITestPointMappingEntitiesWrapper testPointMappingWrapper, ITestServiceWrapper testServiceWrapper = null)
    {
      this.TestPoint = testPoint;
      this.TestServiceWrapper = testServiceWrapper;
      entitiesWrapper = testPointMappingWrapper;

      testElement = Internal.Helper.GetElementFromReference(entitiesWrapper.RteConfiguration, TestPoint);
      name = TestPoint.GetName();
      testPointKind = TestPoint.RteInterventionPointKind.ToString();
    }

    /// <summary>
    /// Returns false if any wrapper in the list, this one included, already has exactly newName
    /// (case-sensitive); a missing list counts as no clash.
    /// </summary>
    private bool CheckTestPointName(string newName)
    {
      if ( entitiesWrapper != null && entitiesWrapper.TestPointWrappers != null )
      {
        foreach ( ITestPointWrapper testPoint in entitiesWrapper.TestPointWrappers )
        {
          if ( testPoint.Name.Equals(newName) )
            return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Data accesses yield their data element, or an event message if the associated element is not
    /// a data element; variable details yield the variable; operation details yield the operation;
    /// anything else yields null.
    /// </summary>
    private IBaseElement GetAssociatedElement()
    {
      if ( testElement == null )
        return null;
      if ( testElement is DataAccessDetailValue )
      {
        DataElementValue dataElement = (testElement as DataAccessDetailValue).AssociatedInterfaceElement as DataElementValue;
        if ( dataElement == null )
        {
          return (testElement as DataAccessDetailValue).AssociatedInterfaceElement as EventMessageValue;
        }
        return dataElement;
      }
      else if ( testElement is UsedInterRunnableVariableDetailValue )
      {
        return (testElement as UsedInterRunnableVariableDetailValue).AssociatedVariable;
      }
      else if ( testElement is OperationAccessDetailValue )
      {
        return (testElement as OperationAccessDetailValue).AssociatedOperation;
      }
      return null;
    }

    /// <summary>
    /// Port-based items go through Owner.Owner to the port and then to the port's owner;
    /// inter-runnable variables go through the internal behaviour. The result is null if that owner
    /// is not an atomic component.
    /// </summary>
    private torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentValue GetSoftwareComponent()
    {
      IBaseElement element = GetAssociatedElement();

      if ( element == null )
        return null;
      if ( element is DataElementValue )
      {
        torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue port = (element as DataElementValue).Owner.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue;
        return port.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentValue;
      }
      else if ( element is EventMessageValue )
      {
        torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue port = (element as EventMessageValue).Owner.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue;
        return port.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentValue;
      }
      else if ( element is InterRunnableVariableValue )
      {
        var internalBehaviour = (element as InterRunnableVariableValue).Owner as torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.InternalBehaviourEntityValue;
        return internalBehaviour.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentValue;
      }
      else if ( element is OperationValue )
      {
        torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue port = (element as OperationValue).Owner.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue;
        return port.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent.AtomicSoftwareComponentValue;
      }
      return null;
    }

    #region ITestPointWrapper implementation

    public bool IsMapped
    {
      get
      {
        // Mapped only means a service wrapper is attached.
        return TestServiceWrapper != null;
      }
    }

    public ITestServiceWrapper TestServiceWrapper { get; set; }

    public IRteInterventionPoint TestPoint { get; set; }

    public string Tooltip
    {
      get
      {
        if ( Element == null )
          return null;
        else
        {
          string details = string.Empty;
          if ( Element is NamedEntity )
            details = (Element as NamedEntity).QualifiedName;
          // For elements that are not NamedEntity, the text after the colon is empty.
          return string.Format("{0}: {1}", Element.ElementType, details);
        }
      }
    }

    public IBaseElement Element
    {
      get
      {
        return testElement;
      }
      set
      {
        // Reassigning the same instance neither writes nor exports.
        if ( testElement == value )
          return;

        if ( TestPoint != null )
        {
          // The cache and the export change only if the reference write succeeds; without a
          // TestPoint the assignment is ignored.
          bool result = Internal.Helper.SetElementReference(value, TestPoint);
          if ( result )
          {
            entitiesWrapper.ExportModule();
            testElement = value;
          }
        }
      }
    }

    public string Name
    {
      get
      {
        return name;
      }
      set
      {
        // Order of checks: identifier syntax, even for an unchanged name; then equality; then
        // uniqueness. Each rejection shows a warning and keeps the old name.
        var exception = Internal.Helper.CheckForAutosarIdentifier(value);
        if ( exception != null )
        {
          new Messages.WarningNoValidIdentifier().Submit().Display();
          return;
        }

        if ( name == value )
          return;

        if ( !CheckTestPointName(value) )
        {
          new Messages.WarningIdentifierAlreadyExists().Submit().Display();
          return;
        }

        name = value;

        // The point is written and the module exported only when the stored name differs.
        if ( TestPoint != null && !TestPoint.GetName().Equals(name) )
        {
          TestPoint.SetName(name);
          entitiesWrapper.ExportModule();
        }
      }
    }

    public string TestServiceName
    {
      get
      {
        if ( this.TestServiceWrapper != null )
          return this.TestServiceWrapper.Name;
        return string.Empty;
      }
    }

    public string TestPointKind
    {
      get
      {
        return testPointKind;
      }
      set
      {

        try
        {
          if ( testPointKind == value )
            return;

          // The cached kind changes even when the string does not parse to a kind. In that case
          // the test point keeps its old kind. After an exception the cache is read back from the
          // test point and the error is shown.
          testPointKind = value;

          EnumRteInterventionPointKind enumKind;
          if ( Enum.TryParse<EnumRteInterventionPointKind>(value, out enumKind) == true )
          {
            // Exports only when the parsed kind differs from the current kind.
            if ( TestPoint != null && !TestPoint.RteInterventionPointKind.Equals(enumKind) )
            {
              TestPoint.RteInterventionPointKind = enumKind;
              entitiesWrapper.ExportModule();
            }
          }
        }
        catch ( Exception ex )
        {
          // This resync requires TestPoint to be non-null; the message shows the exception text
          // followed by its stack trace.
          testPointKind = TestPoint.RteInterventionPointKind.ToString();
          new Messages.ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
        }
      }
    }

    public string ElementName
    {
      get
      {
        if ( testElement == null )
          return string.Empty;

        // Gives "Port: P1" for data elements and event messages, "Variable: V1" for variables, and
        // "Port: P1, Operation: Op" for operations; any other element gives an empty string.
        IBaseElement element = GetAssociatedElement();
                
        if ( element == null )
          return string.Empty;
        
        if ( element is DataElementValue )
        {
          torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue port = (element as DataElementValue).Owner.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue;
          return string.Format("Port: {0}", port.Name);
        }
        else if ( element is EventMessageValue )
        {
          torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue port = (element as EventMessageValue).Owner.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue;
          return string.Format("Port: {0}", port.Name);
        }
        else if ( element is InterRunnableVariableValue )
        {
          var detail = element as InterRunnableVariableValue;
          return string.Format("Variable: {0}", detail.Name);
        }
        else if ( element is OperationValue )
        {
          torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue port = (element as OperationValue).Owner.Owner as torneTec.SystemDesk.Entities.SoftwareSystems.Port.PortValue;
          return string.Format("Port: {0}, Operation: {1}", port.Name, (element as OperationValue).Name);
        }
        return string.Empty;
      }
    }

    public string SwcName
    {
      get
      {
        if ( testElement == null )
          return string.Empty;

        var swc = GetSoftwareComponent();
           
        // Empty when no atomic component owns the element.
        return swc == null ? string.Empty : swc.Name;
      }
    }

    public override bool Equals( object obj )
    {
      // Comparison is by reference on the intervention point; other objects fall back to base
      // Equals.
      if (obj is TestPointWrapper)
        return ((TestPointWrapper) obj).TestPoint == TestPoint;
      return base.Equals(obj);
    }

    public override int GetHashCode()
    {
      // Matches Equals by hashing the wrapped point; TestPoint must be non-null.
      return TestPoint.GetHashCode();
    }
    #endregion
  }
}
