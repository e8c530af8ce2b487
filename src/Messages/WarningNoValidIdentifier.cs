/*
 * Client message with code 1003 and no dialog format; TestPointWrapper shows it when a proposed
 * name fails the identifier check.
 */
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
  public class WarningNoValidIdentifier : RawMessage
  {
    public WarningNoValidIdentifier() : base(Severity.ClientMessage)
    {
      Initialize();
    }

    protected void Initialize()
    {
      ModuleName = "TestPointMappingEditor";
      MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
      SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
      MessageCode = 1003;
      DialogFormat = DialogFormat.None;
    }
  }
}
