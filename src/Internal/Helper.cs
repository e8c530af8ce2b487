/*
 * Static helpers that build ECU configuration wrapper modules, validate user-entered strings, and
 * read or write the element reference stored on a testpoint (IRteInterventionPoint). The check
 * methods return an IdentifierFormatException describing the first broken rule, or null when the
 * value passes, so the caller decides whether to throw or display it. SetElementReference writes a
 * qualified name into one or two of the testpoint's reference properties and registers the target
 * object with the root module's manager. GetElementFromReference reverses this by resolving those
 * properties in a fixed order. CreateEcuConfigurationWrapper builds on
 * CreateEmptyEcuConfigurationWrapper and then imports the configuration data into the new wrapper.
 */
using torneTec.CmnEcuConfigBaseServices;
using torneTec.CmnEcuConfigBaseServices.Messages;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.RTE;
using torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Types;
using torneTec.SystemDesk.Libraries.EcuConfigurationServices.WrapperEntityImportExport;
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Exceptions;
using System.Text.RegularExpressions;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    internal static class Helper
    {
        /// <summary>
        /// Length limit shared by both identifier checks and by CheckAuthor.
        /// </summary>
        private const int cIdentifierMaximumLength = 128;
        /// <summary>
        /// Length limit used only by CheckDescription.
        /// </summary>
        private const int largestStringSize = 32000;


        /// <summary>
        /// Returns null for a null configuration. Otherwise it creates an empty wrapper and imports
        /// the configuration into it. The wrapper is returned even when the import is not
        /// Successful, so callers may get a partly filled module.
        /// </summary>
        public static T CreateEcuConfigurationWrapper<T>(ModuleConfiguration moduleConfiguration, ModuleManager moduleManager) where T : class, IModule
        {
            if (moduleConfiguration != null)
            {
                T wrapper = CreateEmptyEcuConfigurationWrapper<T>(moduleConfiguration, moduleManager);

                if (wrapper != null)
                {
                    EnumImportExportResult result = EntityImport.Import(moduleConfiguration, wrapper, true);

                    if (result != EnumImportExportResult.Successful)
                    {
                        // Import messages are submitted only when the wrapper is a Module. For
                        // other IModule implementations a failed import produces no submitted
                        // messages.
                        Module module = wrapper as Module;
                        if (module != null)
                        {
                            foreach (IMessage msg in module.ImportExportResult.Messages)
                            {
                                msg.ToRawMessage().Submit();
                            }
                        }
                    }
                }
                return wrapper;
            }
            return null;
        }

        public static T CreateEmptyEcuConfigurationWrapper<T>(ModuleConfiguration moduleConfiguration, ModuleManager moduleManager) where T : class, IModule
        {
            if (moduleConfiguration != null)
            {
                List<IMessage> msgs;
                // The "as T" cast yields null when the generated class is not a T. Every generator
                // message is still submitted below, whether or not a wrapper was produced.
                T wrapper = WrapperGenerator.CreateNewModuleClass(moduleConfiguration.DefinitionFilename, moduleConfiguration.DefinitionReference, typeof(T), moduleManager, out msgs) as T;
                if (msgs.Count > 0)
                {
                    foreach (IMessage msg in msgs)
                    {
                        msg.ToRawMessage().Submit();
                    }
                }
                return wrapper;
            }
            return null;
        }

        #region Test-, value- and validityCheck of TestPoints

        /// <summary>
        /// Rules are tested in a fixed order, and the first failure picks the message. Null or
        /// empty is always rejected, then a length over 128, then a first character that is not an
        /// ASCII letter, then any character outside underscore, letters and digits. For example,
        /// "_a" fails the first-character rule and "a-b" fails the last rule.
        /// </summary>
        internal static IdentifierFormatException CheckForAutosarIdentifier(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new IdentifierFormatException(Resources.StringEmptyMessageText);
            }
            if (value.Length > cIdentifierMaximumLength)
            {
                return new IdentifierFormatException(Resources.NameCIdentifierExceedMaximumLengthsMessageText);
            }
            // Only the first character is passed to the regex, so IsMatch tests exactly that
            // character. Unlike the C check, a leading underscore is rejected here.
            if (! Regex.IsMatch(value.Substring(0,1), "[a-zA-Z]"))
            {
                return new IdentifierFormatException(Resources.NameARIdentifierFirstCharacterInvalidMessageText);
            }
            // The negated class matches any single disallowed character anywhere, so "a b" fails
            // because of the space.
            if (Regex.IsMatch(value, "[^_a-zA-Z0-9]"))
            {
                return new IdentifierFormatException(Resources.NameCIdentifierNotAllowedCharactersMessageText);
            }
            return null;
        }

        /// <summary>
        /// Uses the same rule order as the AUTOSAR check, with two differences: a leading
        /// underscore is allowed, and null or empty passes when allowEmptyString is true. For
        /// example, "_x1" passes here but fails CheckForAutosarIdentifier.
        /// </summary>
        internal static IdentifierFormatException CheckForCIdentifier(string value, bool allowEmptyString)
        {
            if (string.IsNullOrEmpty(value))
            {
                if (allowEmptyString)
                {
                    return null;
                }
                else
                {
                    return new IdentifierFormatException(Resources.StringEmptyMessageText);
                }
            }
            if (value.Length > cIdentifierMaximumLength)
            {
                return new IdentifierFormatException(Resources.NameCIdentifierExceedMaximumLengthsMessageText);
            }
            if (!Regex.IsMatch(value.Substring(0, 1), "[_a-zA-Z]"))
            {
                return new IdentifierFormatException(Resources.NameCIdentifierFirstCharacterInvalidMessageText);
            }
            if (Regex.IsMatch(value, "[^_a-zA-Z0-9]"))
            {
                return new IdentifierFormatException(Resources.NameCIdentifierNotAllowedCharactersMessageText);
            }
            return null;
        }

        /// <summary>
        /// Null or empty descriptions pass. Only a length over 32000 is rejected, and characters
        /// are not checked.
        /// </summary>
        internal static IdentifierFormatException CheckDescription(string value)
        {
            if (!string.IsNullOrEmpty(value) &&
                (value.Length > largestStringSize))
            {
                return new IdentifierFormatException(Resources.StringTooLongMessageText);
            }
            return null;
        }

        /// <summary>
        /// Applies the 128-character identifier limit, but no character rules, and accepts null or
        /// empty. It reuses the description's too-long message.
        /// </summary>
        internal static IdentifierFormatException CheckAuthor(string value)
        {
            if (!string.IsNullOrEmpty(value) &&
               (value.Length > cIdentifierMaximumLength))
            {
                return new IdentifierFormatException(Resources.StringTooLongMessageText);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Skips empty reference properties and returns the first target that rte resolves to an
        /// IBaseElement. A name that does not resolve falls through to the next property. Returns
        /// null when nothing resolves. rte is dereferenced only once a non-empty reference is
        /// found.
        /// </summary>
        public static IBaseElement GetElementFromReference(IRte rte, IRteInterventionPoint testPoint)
        {
            // get values
            if (testPoint == null)
            {
                return null;
            }

            // ClearElementReferences leaves ServerCallPointRef untouched, and the data and
            // variable references come before it. So a testpoint moved from an operation to a data
            // access resolves to the data access. OperationArgumentRef is last, so when
            // ServerCallPointRef is also set, the server call point target is returned.
            List<string> qualifiedNames = new List<string>()//this order is important! 
            {
                testPoint.DataReadAccessRef, testPoint.DataWriteAccessRef, testPoint.DataReceivePointRef,
                testPoint.DataSendPointRef, testPoint.ReadVariableRef, testPoint.WriteVariableRef,
                testPoint.ServerCallPointRef, testPoint.OperationArgumentRef
            };

            foreach (string qName in qualifiedNames)
            {
                if (!string.IsNullOrEmpty(qName))
                {
                    IBaseElement baseElement = rte.GetReferenceTarget(qName) as IBaseElement;
                    if (baseElement != null)
                    {
                        return baseElement;
                    }
                }
            }
            return null;
        }

        // A re-assigned testpoint drops its earlier references, so the lookup finds the new element.
        private static void ClearElementReferences(IRteInterventionPoint testPoint)
        {
            // Chained assignment empties the six data and variable references. ServerCallPointRef
            // and OperationArgumentRef keep their values.
            testPoint.DataReadAccessRef = testPoint.DataWriteAccessRef = testPoint.DataReceivePointRef = testPoint.DataSendPointRef = testPoint.ReadVariableRef = testPoint.WriteVariableRef = string.Empty;
        }

        // Set selected reference.
        public static bool SetElementReference(IBaseElement value, IRteInterventionPoint testPoint, IRteInterventionPoint testPoint2 = null)
        {
            // Branches on the runtime type of value. Each recognised branch stores the qualified
            // name, registers the name with its object in the root module's manager, and returns
            // true. A null or unrecognised value leaves testPoint unchanged and returns false.
            if (testPoint == null)
            {
                throw new ArgumentException("testpoint parameter insufficient");
            }

            if (value is DataAccessDetailValue)
            {
                DataAccessDetailValue v = value as DataAccessDetailValue;
                string qName = v.QualifiedName;
                ClearElementReferences(testPoint);
                
                // Receive and read accesses set VFB_READ, while send and write accesses set
                // VFB_WRITE. The combined kinds store the same name in two properties; for
                // example, DataWriteAccessWithDataSend fills both DataWriteAccessRef and
                // DataSendPointRef. An AccessType not listed leaves the references cleared and the
                // kind unchanged, but still registers the name and returns true.
                switch (v.AccessType)
                {
                    case DataAccessTypeEnum.DataReceivedEvent:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_READ;
                        testPoint.DataReceivePointRef = qName;
                        break;
                    case DataAccessTypeEnum.DataSendPoint:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_WRITE;
                        testPoint.DataSendPointRef = qName;
                        break;
                    case DataAccessTypeEnum.DataReadAccess:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_READ;
                        testPoint.DataReadAccessRef = qName;
                        break;
                    case DataAccessTypeEnum.DataWriteAccess:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_WRITE;
                        testPoint.DataWriteAccessRef = qName;
                        break;
                    case DataAccessTypeEnum.DataWriteAccessWithDataSend:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_WRITE;
                        testPoint.DataWriteAccessRef = qName;
                        testPoint.DataSendPointRef = qName;
                        break;
                    case DataAccessTypeEnum.DataReadAccessWithDataReceived:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_READ;
                        testPoint.DataReadAccessRef = qName;
                        testPoint.DataReceivePointRef = qName;
                        break;
                }

                // This is needed because, after deleting a testpoint AddInstanceRefTargetObject will
                // remove the reference with root.RemoveInstanceRefTargetObject() and break all testpoints 
                // even if only one gets deleted
                Module root = (testPoint as IContainerHome).Root;
                // The root is reached through IContainerHome, so testPoint must also implement
                // that interface, or the cast yields null and reading Root throws.
                root.GetModuleManager().AddInstanceRefTargetObject(qName, v);
                return true;
            }
            else if (value is UsedInterRunnableVariableDetailValue)
            {
                UsedInterRunnableVariableDetailValue v = value as UsedInterRunnableVariableDetailValue;
                string qName = v.QualifiedName;
                ClearElementReferences(testPoint);

                // ReadAccessWithWrite spreads one variable over two testpoints. testPoint becomes
                // the VFB_READ side and testPoint2 the VFB_WRITE side, both holding the same name.
                // testPoint2 is not cleared first.
                switch (v.AccessType)
                {
                    case VariableAccessType.ReadAccess:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_READ;
                        testPoint.ReadVariableRef = qName;
                        break;
                    case VariableAccessType.WriteAccess:
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_WRITE;
                        testPoint.WriteVariableRef = qName;
                        break;
                    case VariableAccessType.ReadAccessWithWrite:
                        if (testPoint2 == null)
                        {
                            // Thrown after ClearElementReferences has already run, so testPoint
                            // has lost its earlier references by this point.
                            throw new ArgumentException("testpoint parameter insufficient");
                        }
                        testPoint.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_READ;
                        testPoint.ReadVariableRef = qName;
                        testPoint2.RteInterventionPointKind = EnumRteInterventionPointKind.VFB_WRITE;
                        testPoint2.WriteVariableRef = qName;
                        break;
                }

                // This is needed because, after deleting a testpoint AddInstanceRefTargetObject will
                // remove the reference with root.RemoveInstanceRefTargetObject() and break all testpoints 
                // even if only one gets deleted
                Module root = (testPoint as IContainerHome).Root;
                root.GetModuleManager().AddInstanceRefTargetObject(qName, v);
                return true;
            }
            else if (value is OperationAccessDetailValue)
            {
                OperationAccessDetailValue v = value as OperationAccessDetailValue;
                string qName = v.QualifiedName;

                ClearElementReferences(testPoint);
                // Only ServerCallPointRef is written, and the testpoint's kind is left as it was.
                testPoint.ServerCallPointRef = qName;

                // This is needed because, after deleting a testpoint AddInstanceRefTargetObject will
                // remove the reference with root.RemoveInstanceRefTargetObject() and break all testpoints 
                // even if only one gets deleted
                Module root = (testPoint as IContainerHome).Root;
                root.GetModuleManager().AddInstanceRefTargetObject(qName, v);
                return true;
            }
            else if (value is OperationArgumentValue)
            {
                OperationArgumentValue v = value as OperationArgumentValue;
                string qName = v.QualifiedName;

                // Nothing is cleared and the kind is not changed, so existing data, variable or
                // server call references stay. GetElementFromReference checks all of those before
                // OperationArgumentRef.
                testPoint.OperationArgumentRef = qName;

                // This is needed because, after deleting a testpoint AddInstanceRefTargetObject will
                // remove the reference with root.RemoveInstanceRefTargetObject() and break all testpoints 
                // even if only one gets deleted
                Module root = (testPoint as IContainerHome).Root;
                root.GetModuleManager().AddInstanceRefTargetObject(qName, v);
                return true;
            }
            // Reached for null and for any type not handled above, without touching testPoint.
            return false;
        }
    }
}
