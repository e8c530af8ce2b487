/*
 * Defines a serializable ApplicationException subclass that Helper's check methods create and
 * return, rather than throw, to explain why an identifier, description or author string was
 * rejected.
 */
using System;

using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.PhysicalDataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.DataAccesses;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Exceptions
{
	[Serializable]
    public class IdentifierFormatException : ApplicationException
	{
		/// <summary>
		/// The parameterless constructor leaves the message to ApplicationException's default.
		/// </summary>
		public IdentifierFormatException()
		{}


		public IdentifierFormatException(string message): base(message)
            {
            }


		public IdentifierFormatException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
