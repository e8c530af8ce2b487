/*
 * Exception-severity message for the test point mapping editor with code 1005 and
 * DialogFormat.None; Initialize sets the module fields before the given text is added as its only
 * parameter.
 */
using System;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
  public class ErrUnhandledException : RawMessage
  {
    public ErrUnhandledException(string message) : base(Severity.Exception)
    {
      Initialize();
      AddParameter(message);
    }

    protected void Initialize()
    {
      ModuleName = "TestPointMappingEditor";
      MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
      SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
      MessageCode = 1005;
      DialogFormat = DialogFormat.None;
    }
  }
}
