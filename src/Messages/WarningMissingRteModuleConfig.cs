/*
 * Client message with code 1002 whose two parameters are the configuration's ToString text and the
 * link info; ecuConfiguration must be non-null because ToString is called on it.
 */
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
  public class WarningMissingRteModuleConfig : RawMessage
  {
    public WarningMissingRteModuleConfig( object ecuConfiguration, string linkInfo) : base(Severity.ClientMessage)
    {
      Initialize();
      AddParameter(ecuConfiguration.ToString(), linkInfo);
    }

    protected void Initialize()
    {
      ModuleName = "TestPointMappingEditor";
      MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
      SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
      MessageCode = 1002;
      DialogFormat = DialogFormat.None;
    }
  }
}
