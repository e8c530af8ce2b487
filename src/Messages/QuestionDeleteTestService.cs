/*
 * Question message for the test point mapping editor with code 1000 and an OK/Cancel dialog
 * format; it takes no parameters, and Initialize sets the module name and numbers.
 */
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
  public class QuestionDeleteTestService : RawMessage
  {
    public QuestionDeleteTestService() : base(Severity.Question)
    {
      Initialize();
    }

    protected void Initialize()
    {
      ModuleName = "TestPointMappingEditor";
      MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
      SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
      MessageCode = 1000;
      DialogFormat = DialogFormat.OkCancel;
    }
  }
}
