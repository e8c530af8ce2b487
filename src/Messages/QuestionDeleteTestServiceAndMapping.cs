/*
 * Question message with code 1001 for the same module; apart from its code it matches the other
 * delete question, offering OK and Cancel and carrying no parameters.
 */
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
  public class QuestionDeleteTestServiceAndMapping : RawMessage
  {
    public QuestionDeleteTestServiceAndMapping() : base(Severity.Question)
    {
      Initialize();
    }

    protected void Initialize()
    {
      ModuleName = "TestPointMappingEditor";
      MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
      SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
      MessageCode = 1001;
      DialogFormat = DialogFormat.OkCancel;
    }
  }
}
