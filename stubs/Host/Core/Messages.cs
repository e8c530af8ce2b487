// Stand-in for the host tool's message system (written from how this project calls it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Core
{
    public enum Severity { ClientMessage, Question, Error, Exception, Info }

    public enum DialogFormat { None, Ok, OkCancel, YesNoCancel }

    public enum DialogResultCode { Ok, Cancel, Yes, No }

    /// <summary>
    /// A message of the host: Submit writes it to the host's message log (stdout), Display shows it
    /// modally with the buttons of its DialogFormat and returns the answer.
    /// </summary>
    public class RawMessage
    {
        private readonly List<string> parameters = new List<string>();
        private readonly List<RawMessage> children = new List<RawMessage>();

        public RawMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; private set; }
        public string ModuleName { get; set; }
        public int MainModuleNumber { get; set; }
        public int SubModuleNumber { get; set; }
        public int MessageCode { get; set; }
        public DialogFormat DialogFormat { get; set; }
        public IList<string> Parameters { get { return parameters; } }
        public IList<RawMessage> Children { get { return children; } }

        public void AddParameter(params string[] values)
        {
            parameters.AddRange(values);
        }

        public void AddChild(RawMessage child)
        {
            children.Add(child);
        }

        public RawMessage Submit()
        {
            Console.WriteLine("[message] " + ToString());
            foreach (RawMessage child in children)
            {
                Console.WriteLine("[message]   " + child);
            }
            return this;
        }

        public MessageHelper.DisplayedMessageAdapter Display()
        {
            return new MessageHelper.DisplayedMessageAdapter(MessageHelper.Responder(this));
        }

        public override string ToString()
        {
            return string.Format("{0} {1}.{2}.{3} {4} ({5})", Severity, MainModuleNumber, SubModuleNumber,
                MessageCode, GetType().Name, string.Join(", ", parameters));
        }
    }

    public static class MessageHelper
    {
        /// <summary>
        /// Answers a displayed message. By default a person answers in a message box; a test may set
        /// its own responder instead.
        /// </summary>
        public static Func<RawMessage, DialogResultCode> Responder = ShowMessageBox;

        private static DialogResultCode ShowMessageBox(RawMessage message)
        {
            string text = message + string.Concat(message.Children.Select(c => Environment.NewLine + c));
            switch (message.DialogFormat)
            {
                case DialogFormat.OkCancel:
                    return MessageBox.Show(text, message.ModuleName, MessageBoxButtons.OKCancel) == DialogResult.OK
                        ? DialogResultCode.Ok : DialogResultCode.No;
                case DialogFormat.YesNoCancel:
                    DialogResult result = MessageBox.Show(text, message.ModuleName, MessageBoxButtons.YesNoCancel);
                    return result == DialogResult.Yes ? DialogResultCode.Yes
                        : result == DialogResult.No ? DialogResultCode.No : DialogResultCode.Cancel;
                default:
                    MessageBox.Show(text, message.ModuleName, MessageBoxButtons.OK);
                    return DialogResultCode.Ok;
            }
        }

        public class DisplayedMessageAdapter
        {
            public DisplayedMessageAdapter(DialogResultCode dialogResult)
            {
                DialogResult = dialogResult;
            }

            public DialogResultCode DialogResult { get; private set; }
        }
    }

    public static class MessageForwarder
    {
        /// <summary>Encodes a link from a message parameter to a model object.</summary>
        public static string EncodeParameterLinkInfo(string kind, object target)
        {
            return kind + ":" + target;
        }
    }
}
