/*
 * Client message with code 1004 and no dialog format; TestPointWrapper shows it when a new test
 * point name already belongs to a wrapper.
 */
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
  public class WarningIdentifierAlreadyExists : RawMessage
  {
    public WarningIdentifierAlreadyExists() : base(Severity.ClientMessage)
    {
      Initialize();
    }

    protected void Initialize()
    {
      ModuleName = "TestPointMappingEditor";
      MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
      SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
      MessageCode = 1004;
      DialogFormat = DialogFormat.None;
    }
  }
}
