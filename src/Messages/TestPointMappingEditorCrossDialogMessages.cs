using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Messages
{
	/// <summary>
	/// Shown if the user tried to delete TestPoints
	/// </summary>
	public class QuestionDeleteTestPoints : RawMessage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public QuestionDeleteTestPoints() : base(Severity.Question)
		{
			// Initialize runs inside the constructor, so every instance carries the module
			// identity and dialog format before it is submitted.
			Initialize();
		}

		/// <summary>
		/// Initialization method
		/// </summary>
		protected void Initialize()
		{
			ModuleName = "TestPointMappingEditor";
			// Main and sub module numbers come from the component constants (97 and 600), so
			// together with the message code they identify this message across the tool.
			MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
			SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
			MessageCode = 1006;
			// The Yes/No/Cancel format lets the caller tell a plain "no" apart from cancelling the
			// whole delete.
			DialogFormat = DialogFormat.YesNoCancel;
		}
	}

	/// <summary>
	/// Shown if the user mapped a TestPoint on an TestService already connected to an Element
	/// </summary>
	public class QuestionOverwriteExistingCustomCode : RawMessage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public QuestionOverwriteExistingCustomCode() : base(Severity.Question)
		{
			Initialize();
		}

		/// <summary>
		/// Initialization method
		/// </summary>
		protected void Initialize()
		{
			ModuleName = "TestPointMappingEditor";
			MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
			SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
			MessageCode = 1007;
			// OK/Cancel here means the user either accepts overwriting the existing connection or
			// aborts the mapping.
			DialogFormat = DialogFormat.OkCancel;
		}
	}

    /// <summary>
    /// Message to show the amount of selected TestPoints that are not compatible
    /// </summary>
    public class ErrTestPointsNotCompatible : RawMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="count"> The number of TestPoints that are not compatible. </param>
        public ErrTestPointsNotCompatible(int count) : base(Severity.Error)
        {
            Initialize();
            // The count is added as a string parameter after Initialize, so it fills the first
            // placeholder of message 1008.
            AddParameter(count.ToString());
        }

        /// <summary>
        /// Initialization method
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "TestPointMappingEditor";
            MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
            SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
            MessageCode = 1008;
            DialogFormat = DialogFormat.Ok;
        }
    }

    /// <summary>
    /// Message to show that a TestPoint is not compatible with a TestService
    /// </summary>
    public class InfoIncompatibleAccessPoints : RawMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="point"> The Name of the Element of the TestPoint. </param>
        /// <param name="service"> The Name of the TestService. </param>
        public InfoIncompatibleAccessPoints(string point, string service) : base(Severity.Info)
        {
            Initialize();
            // Parameter order matters: the element name fills the first placeholder and the
            // service name the second.
            AddParameter(point);
            AddParameter(service);
        }

        /// <summary>
        /// Initialization method
        /// </summary>
        protected void Initialize()
        {
            ModuleName = "TestPointMappingEditor";
            MainModuleNumber = TestPointMappingEditorComponent.MainModuleNumber;
            SubModuleNumber = TestPointMappingEditorComponent.SubModuleNumber;
            MessageCode = 1009;
            DialogFormat = DialogFormat.Ok;
        }
    }
}
