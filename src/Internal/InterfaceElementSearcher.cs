using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    /// <summary>
    /// Searches for all supported interface types in one software component.
    /// </summary>
    internal class InterfaceElementSearcher
    {
        #region Properties

        /// <summary>
        /// Resulting list of all supported interface types for one software component.
        /// </summary>
        public List<IBaseElement> Entities
        {
            get
            {
                // A copy is returned so callers cannot change the internal list. Every element added
                // to the XML document is listed.
                return new List<IBaseElement>(entities);
            }
        }

        /// <summary>
        /// This delegate is called to get the test point information for all supported interface types.
        /// </summary>
        public GetTestPointInfoDelegate GetTestPointInfo { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new instance of the <see cref="T:InterfaceElementSearcher"></see>
        /// </summary>
        /// <param name="docBuilder">XML document to add found values</param>
        public InterfaceElementSearcher(XmlDocBuilder docBuilder)
        {
            this.docBuilder = docBuilder;
            this.entities = new List<IBaseElement>();
        }

        /// <summary>
        /// Appends the given <see cref="AtomicSoftwareComponentValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="atomicSwcValue">Found <see cref="AtomicSoftwareComponentValue" /></param>
        public void AppendToList(string sourcePath, AtomicSoftwareComponentValue atomicSwcValue)
        {
            // Only application software components are searched. A null value or any other
            // component kind adds nothing to the document.
            if ((null == atomicSwcValue) ||
                (BasicSoftwareComponentKind.ApplicationSwComponentType != atomicSwcValue.BasicSoftwareComponentKind))
            {
                return;
            }
            bool newElementFound = false;
            // Children get the path extended by this component's name, while the component itself
            // is added under the parent path. For example, sourcePath "/Root" and name "Swc" give
            // child paths under "/Root/Swc".
            string currentSourcePath = sourcePath + '/' + atomicSwcValue.Name;
            foreach (PortValue portValue in atomicSwcValue.PortValues)
            {
                // The |= keeps searching every port even after a match, so all matching siblings
                // are added and none is skipped by short-circuiting.
                newElementFound |= this.AppendToList(currentSourcePath, portValue);
            }
            foreach (InternalBehaviourEntityValue intBehValue in atomicSwcValue.InternalBehaviours)
            {
                newElementFound |= this.AppendToList(currentSourcePath, intBehValue);
            }

            // The component node is added after its children, and only if at least one descendant
            // had test points. Components without test points never appear in the tree.
            if (newElementFound)
            {
                AddElementToDoc(atomicSwcValue, sourcePath, atomicSwcValue.Name);
            }
        }

        /// <summary>
        /// Appends the given <see cref="InternalBehaviourEntityValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="intBeh">Found <see cref="InternalBehaviourEntityValue" /></param>
        public bool AppendToList(string sourcePath, InternalBehaviourEntityValue intBeh)
        {
            if (null != intBeh)
            {
                bool newElementFound = false;
                // Each level appends its own name with '/', so the path of a leaf mirrors the
                // nesting component/behaviour/variable.
                string currentSourcePath = sourcePath + '/' + intBeh.Name;
                foreach (InterRunnableVariableValue item in intBeh.InterRunnableVariables)
                {
                    newElementFound |= this.AppendToList(currentSourcePath, item);
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    // This is added after the variables, so the document builder receives children
                    // before their parent node.
                    AddElementToDoc(intBeh, sourcePath, intBeh.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="InterRunnableVariableValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="irv">Found <see cref="InterRunnableVariableValue" /></param>
        public bool AppendToList(string sourcePath, InterRunnableVariableValue irv)
        {
            if (null != irv)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + irv.Name;
                List<TestPointTreeElement> testPointQualifiers = null;

                // Without a GetTestPointInfo delegate no leaf is ever found, and the whole search
                // adds nothing.
                if (null != this.GetTestPointInfo)
                {
                    testPointQualifiers = this.GetTestPointInfo(irv);
                }
                // add all found test point qualifiers to the XML document and mark this element as found
                // even if no variable value was found 
                if ((null != testPointQualifiers) && (testPointQualifiers.Count > 0))
                {
                    newElementFound = true;
                    // Qualifiers are placed under the element's own path, one level below the
                    // element, which is added under sourcePath.
                    testPointQualifiers.ForEach(tp => this.AddCustomElementToDoc(tp, currentSourcePath, tp.Name));
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(irv, sourcePath, irv.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="PortValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="portValue">Found <see cref="PortValue" /></param>
        public bool AppendToList(string sourcePath, PortValue portValue)
        {
            if (null != portValue)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + portValue.Name;
                // This assumes InterfaceValue is not null; a port without an interface value
                // throws here.
                LibraryElement intLibElem = portValue.InterfaceValue.LibraryElementLink;
                // Ports whose interface type fails validation are skipped entirely, including all
                // their data elements and operations.
                if (IsValidInterface(intLibElem))
                {
                    // Only sender-receiver and client-server interface values are searched; any
                    // other interface kind yields no match.
                    if (portValue.InterfaceValue is SenderReceiverInterfaceValue)
                    {
                        newElementFound |= this.AppendToList(currentSourcePath,
                            (SenderReceiverInterfaceValue)portValue.InterfaceValue);
                    }
                    else if (portValue.InterfaceValue is ClientServerInterfaceValue)
                    {
                        newElementFound |= this.AppendToList(currentSourcePath,
                            (ClientServerInterfaceValue)portValue.InterfaceValue);
                    }
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(portValue, sourcePath, portValue.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="SenderReceiverInterfaceValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="interfaceValue">Found <see cref="SenderReceiverInterfaceValue" /></param>
        public bool AppendToList(string sourcePath, SenderReceiverInterfaceValue interfaceValue)
        {
            if (null != interfaceValue)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + interfaceValue.Name;
                foreach (DataElementValue dataElementValue in interfaceValue.DataElementValues)
                {
                    newElementFound |= this.AppendToList(currentSourcePath, dataElementValue);
                }
                foreach (EventMessageValue eventMessageValue in interfaceValue.EventMessageValues)
                {
                    newElementFound |= this.AppendToList(currentSourcePath, eventMessageValue);
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(interfaceValue, sourcePath, interfaceValue.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="ClientServerInterfaceValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="interfaceValue">Found <see cref="ClientServerInterfaceValue" /></param>
        public bool AppendToList(string sourcePath, ClientServerInterfaceValue interfaceValue)
        {
            if (null != interfaceValue)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + interfaceValue.Name;
                foreach (OperationValue operationValue in interfaceValue.OperationValues)
                {
                    // Operations that are not required are skipped and never queried for test
                    // points.
                    if (operationValue.IsRequired)
                    {
                        newElementFound |= this.AppendToList(currentSourcePath, operationValue);
                    }
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(interfaceValue, sourcePath, interfaceValue.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="EventMessageValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="eventMessageValue">Found <see cref="EventMessageValue" /></param>
        public bool AppendToList(string sourcePath, EventMessageValue eventMessageValue)
        {
            if (null != eventMessageValue)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + eventMessageValue.Name;
                List<TestPointTreeElement> testPointQualifiers = null;

                if (null != this.GetTestPointInfo)
                {
                    testPointQualifiers = this.GetTestPointInfo(eventMessageValue);
                }
                // add all found test point qualifiers to the XML document and mark this element as found
                // even if no variable value was found 
                if ((null != testPointQualifiers) && (testPointQualifiers.Count > 0))
                {
                    newElementFound = true;
                    testPointQualifiers.ForEach(tp => this.AddCustomElementToDoc(tp, currentSourcePath, tp.Name));
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(eventMessageValue, sourcePath, eventMessageValue.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="DataElementValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="dataElementValue">Found <see cref="DataElementValue" /></param>
        public bool AppendToList(string sourcePath, DataElementValue dataElementValue)
        {
            if (null != dataElementValue)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + dataElementValue.Name;
                List<TestPointTreeElement> testPointQualifiers = null;

                if (null != this.GetTestPointInfo)
                {
                    testPointQualifiers = this.GetTestPointInfo(dataElementValue);
                }
                // add all found test point qualifiers to the XML document and mark this element as found
                // even if no value was found 
                if ((null != testPointQualifiers) && (testPointQualifiers.Count > 0))
                {
                    newElementFound = true;
                    testPointQualifiers.ForEach(tp => this.AddCustomElementToDoc(tp, currentSourcePath, tp.Name));
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(dataElementValue, sourcePath, dataElementValue.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="OperationValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="operationValue">Found <see cref="OperationValue" /></param>
        public bool AppendToList(string sourcePath, OperationValue operationValue)
        {
            if (null != operationValue)
            {
                bool newElementFound = false;
                string currentSourcePath = sourcePath + '/' + operationValue.Name;
                List<TestPointTreeElement> testPointQualifiers = null;

                if (null != this.GetTestPointInfo)
                {
                    testPointQualifiers = this.GetTestPointInfo(operationValue);
                }
                // add all found test point qualifiers to the XML document and mark this element as found
                // even if no variable value was found 
                if ((null != testPointQualifiers) && (testPointQualifiers.Count > 0))
                {
                    newElementFound = true;
                    testPointQualifiers.ForEach(tp => this.AddCustomElementToDoc(tp, currentSourcePath, tp.Name));
                }
                // check if an element was found and add it to the searching result tree
                if (newElementFound)
                {
                    AddElementToDoc(operationValue, sourcePath, operationValue.Name);
                }
                return newElementFound;
            }
            return false;
        }

        /// <summary>
        /// Appends the given <see cref="OperationArgumentValue"/> to the list and to the XML document
        /// with the given source path.
        /// </summary>
        /// <param name="sourcePath">Path of the software design to be added to the XML document</param>
        /// <param name="argument">Found <see cref="OperationArgumentValue" /></param>
        public bool AppendToList(string sourcePath, OperationArgumentValue argument)
        {
            if (null != argument)
            {
                string currentSourcePath = sourcePath + '/' + argument.Name;
                // The test points are taken from the owning operation, not the argument. If the
                // owner is not an OperationValue, the delegate receives null.
                OperationValue operationValue = argument.Owner as OperationValue;
                List<TestPointTreeElement> testPointQualifiers = null;

                if (null != this.GetTestPointInfo)
                {
                    testPointQualifiers = this.GetTestPointInfo(operationValue);
                }
                // add all found test point qualifiers of the owning operation to the XML document
                if ((null != testPointQualifiers) && (testPointQualifiers.Count > 0))
                {
                    testPointQualifiers.ForEach(tp => this.AddCustomElementToDoc(tp, currentSourcePath, tp.Name));
                }
                
                // Unlike the other overloads, the argument is always added and true is returned,
                // even when no qualifier was found.
                AddElementToDoc(argument, sourcePath, argument.Name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds an element to the private doc builder and to the found entities. Keeps the name and type attribute.
        /// </summary>
        /// <param name="entity">Interface element value</param>
        /// <param name="path">Div path</param>
        /// <param name="name">Attribute Name</param>
        private void AddElementToDoc(IBaseElement entity, string path, string name)
        {
            // The root segment is stripped so that paths are relative to the document's root,
            // which the builder supplies itself.
            TreePath treePath = new TreePath(path);

            treePath.RemoveRoot();
            // Every added element gets Name and Type attributes, and Type comes from the entity's
            // ElementType.
            docBuilder.AddElement(treePath, entity, name, new Dictionary<string, string> { { "Name", name }, { "Type", entity.ElementType } });
            entities.Add(entity);
        }

        /// <summary>
        /// Adds a custom element to the private doc builder.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="path">Div path</param>
        /// <param name="name">Attribute Name</param>
        /// <remarks>Manipulates AddElement in XmlDocBuilder. Handles objects in AttributeValue.</remarks>
        private void AddCustomElementToDoc(object obj, string path, string name)
        {
            TreePath treePath = new TreePath(path);

            treePath.RemoveRoot();
            // Test point entries use the fixed Type "Custom" so they can be told apart from model
            // elements carrying an ElementType.
            docBuilder.AddElement(treePath, obj, name, new Dictionary<string, string> { { "Name", name }, { "Type", "Custom" } });
        }

        /// <summary>
        /// Checks if the LibraryElement can contain a supported Port
        /// </summary>
        /// <param name="intLibElem">Element to check</param>        
        private static bool IsValidInterface(LibraryElement intLibElem)
        {
            // Only sender-receiver and client-server interface types can be valid. Any other type,
            // or null, gives false.
            SenderReceiverInterfaceType senderReceiverInterfaceType = intLibElem as SenderReceiverInterfaceType;
            if (null != senderReceiverInterfaceType)
            {
                return IsValidInterface(senderReceiverInterfaceType);
            }
            ClientServerInterfaceType clientServerInterfaceType = intLibElem as ClientServerInterfaceType;
            if (null != clientServerInterfaceType)
            {
                return IsValidInterface(clientServerInterfaceType);
            }
            return false;
        }

        /// <summary>
        /// Checks if the SenderReceiver interface is valid, i.e. all of its data elements have a data type.
        /// </summary>
        /// <param name="intfType">Element to check</param>
        private static bool IsValidInterface(SenderReceiverInterfaceType intfType)
        {
            bool isValid = true;
            foreach (DataElement dataElement in intfType.DataElements)
            {
                // The loop does not stop at the first element without a data type, but the result
                // is false as soon as one element has none. An interface with no data elements is
                // valid.
                isValid &= (null != dataElement.DataType);
            }
            return isValid;
        }
        /// <summary>
        /// Checks if the ClientServer interface is valid. At this time there are no constraints to the
        /// structure of the ClientServer interface.
        /// </summary>
        /// <param name="intfType">Element to check.</param>
        private static bool IsValidInterface(ClientServerInterfaceType intfType)
        {
            // Client-server interfaces always pass.
            return true;
        }

        #endregion

        #region Fields
        /// <summary>
        /// Resut entities
        /// </summary>
        private List<IBaseElement> entities;

        /// <summary>
        /// XML document with found elements
        /// </summary>
        private XmlDocBuilder docBuilder;

        #endregion
    }
}
