using System;
using System.Collections.Generic;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using System.Linq;
using System.IO;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    /// <summary>
    /// Adapts a test service for the shared name, description, author and custom attribute editors.
    /// The wrapper lists mirror the container's attribute collections index for index, so every add
    /// or remove must touch both lists in the same order.
    /// </summary>
    internal class TestServiceContainerWrapper : INameDescriptionData, IStringAttributeDataContainer, IFileAttributeDataContainer, IAuthorData
    {
        #region Constructor

        /// <summary>
        /// The service must be a ContainerBase, or the cast throws InvalidCastException. The
        /// wrapper lists are built once here, so attributes added to the container by other code
        /// later will not show up in them.
        /// </summary>
        internal TestServiceContainerWrapper(IRteInterventionService testService)
        {
            this.container = (ContainerBase)testService;
            this.stringAttributes = this.container.CustomStringAttributes.Select(p => new StringAttributeData(p)).Cast<IStringAttributeData>().ToList();
            this.fileAttributes = this.container.CustomFileAttributes.Select(p => new FileAttributeData(p)).Cast<IFileAttributeData>().ToList();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the container description.
        /// </summary>
        /// <value>The container description.</value>
        public string Description
        {
            get
            {
                return this.container.Description;
            }

            set
            {
                // Assigning the current value is a no-op and skips validation, so an unchanged
                // value that would fail the check is still accepted.
                if (this.container.Description != value)
                {
                    // A failed check is thrown rather than returned, so the editor sees an
                    // exception and the container keeps its old description.
                    Exception exception = Helper.CheckDescription(value);
                    if (exception != null)
                    {
                        throw exception;
                    }

                    this.container.Description = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        /// <value>The name of the entity.</value>
        public string EntityName
        {
            get
            {
                return this.container.Name;
            }

            set
            {
                if (this.container.Name != value)
                {
                    // The name is validated before SetName, so an invalid identifier never reaches
                    // the container.
                    Exception exception = Helper.CheckForAutosarIdentifier(value);
                    if (exception != null)
                    {
                        throw exception;
                    }
                    try
                    {
                        this.container.SetName(value);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current value of Description is writeable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if writeable; otherwise, <c>false</c>.
        /// </value>
        public bool IsDescriptionWriteable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current value of EntityName is writeable.
        /// </summary>
        /// <value> <c>true</c> if writeable; otherwise, <c>false</c>.</value>
        public bool IsNameWriteable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author
        {
            get
            {
                return this.container.Author;
            }

            set
            {
                if (this.container.Author != value)
                {
                    // Same pattern as Description: validation runs only when the value changes,
                    // and a rejected author leaves the container unchanged.
                    Exception exception = Helper.CheckAuthor(value);
                    if (exception != null)
                    {
                        throw exception;
                    }

                    this.container.Author = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current value of Author is writeable.
        /// </summary>
        /// <value> <c>true</c> if writeable; otherwise, <c>false</c>.</value>
        public bool IsAuthorWriteable
        {
            get
            {
                return true;
            }
        }

        #endregion Properties

        #region StringAttributeDataContainerMethods

        /// <summary>
        /// Adds a new property of type CustomStringAttribute.
        /// </summary>
        /// <returns></returns>
        public IStringAttributeData AddNewCustomStringAttribute()
        {
            // The attribute goes into the container first and then into the wrapper list, so both
            // lists stay the same length and its index matches in each.
            CustomStringAttribute newAttribut = new CustomStringAttribute();
            this.container.CustomStringAttributes.Add(newAttribut);
            StringAttributeData newAttributData = new StringAttributeData(newAttribut);

            this.stringAttributes.Add(newAttributData);

            return newAttributData;
        }

        /// <summary>
        /// Gets a value indicating whether [current value the StringAttributeDataList is writeable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if the current list is writeable; otherwise, <c>false</c>.
        /// </value>
        public bool IsStringAttributeDataListWriteable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the property of the selected stringAttribute.
        /// </summary>
        /// <param name="selectedIndex">Index of the selected.</param>
        /// <returns>Return value is a IStringAttributeData interface the selected item</returns>
        public IStringAttributeData PropetiesOfCustomStringAttribute(int selectedIndex)
        {
            return this.stringAttributes[selectedIndex];
        }

        /// <summary>
        /// Removes a custom string attribute.
        /// </summary>
        /// <param name="selectedIndex">Index of the selected item .</param>
        /// <returns>if remove was successful return true</returns>
        public bool RemoveCustomStringAttribute(int selectedIndex)
        {
            // Removes by position from both lists. This relies on them being aligned, as in [a, b,
            // c] with index 1 removing b from both. An out-of-range index throws from the
            // container list before the wrapper list is touched.
            this.container.CustomStringAttributes.RemoveAt(selectedIndex);
            this.stringAttributes.RemoveAt(selectedIndex);

            return true;
        }

        /// <summary>
        /// Gets or sets the string attribute data list.
        /// </summary>
        /// <value>The string attribute data list.</value>
        public IList<IStringAttributeData> StringAttributeDataList
        {
            get
            {
                return this.stringAttributes;
            }

            set
            {
                // Replacing the list does not change the container's attributes, so after this the
                // indices used by Remove and Propeties may no longer match the container.
                this.stringAttributes = value;
            }
        }
        #endregion StringAttributeDataContainerMethods

        #region FileAttributeDataContainerMethods
        
        /// <summary>
        /// Gets or sets the attribute data list.
        /// </summary>
        /// <value>The attribute data list.</value>
        public IList<IFileAttributeData> FileAttributeDataList
        {
            get
            {
                return this.fileAttributes;
            }

            set
            {
                this.fileAttributes = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [current value of the FileAttributeDataList is writeable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if its writeable; otherwise, <c>false</c>.
        /// </value>
        public bool IsFileAttributeDataListWriteable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Opens a file, given by a URI
        /// </summary>
        /// <param name="file">URI of the file to be open</param>
        public void OpenFile(Uri file)
        {
            if (file == null)
            {
                return;
            }

            // The path is declared outside the try so the error messages can show it.
            string fileTobeOpen = string.Empty;
            try
            {
                string currentDirectory = Directory.GetCurrentDirectory();
                fileTobeOpen = file.ToString();

                // A relative URI is resolved against the process's current directory, not against
                // any project location.
                if (!file.IsAbsoluteUri)
                {
                    fileTobeOpen = Path.Combine(currentDirectory, fileTobeOpen);
                }

                Process.Start(fileTobeOpen)?.Dispose();
            }
            catch (Win32Exception exception)
            {
                // Win32 codes 2 and 3 are file-not-found and path-not-found, and 5 is
                // access-denied. Any other Win32 error is shown with its own message, and
                // exceptions of other types are not caught here.
                if (exception.NativeErrorCode == 2 || exception.NativeErrorCode == 3)
                {
                    MessageBox.Show(exception.Message + ": \n" + fileTobeOpen, "File not found error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (exception.NativeErrorCode == 5)
                {
                    MessageBox.Show(exception.Message + ": \n" + fileTobeOpen, "Access denied error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show(exception.Message + ": \n" + fileTobeOpen, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Gets the property of the selected fileAttribute.
        /// </summary>
        /// <param name="selectedIndex">Index of the selected.</param>
        /// <returns>Return value is a IfileAttributeData interface the selected item</returns>
        public IFileAttributeData PropetiesOfCustomFileAttribute(int selectedIndex)
        {
            return this.fileAttributes[selectedIndex];
        }

        /// <summary>
        /// Removes a custom file attribute.
        /// </summary>
        /// <param name="selectedIndex">Index of the selected item .</param>
        /// <returns>if remove was successful return true</returns>
        public bool RemoveCustomFileAttribute(int selectedIndex)
        {
            // Mirrors RemoveCustomStringAttribute: the same index is removed from the container
            // and from the wrapper list, and the method always returns true.
            this.container.CustomFileAttributes.RemoveAt(selectedIndex);
            this.fileAttributes.RemoveAt(selectedIndex);

            return true;
        }

        /// <summary>
        /// Adds a new file attribute.
        /// </summary>
        /// <returns></returns>
        public IFileAttributeData AddNewCustomFileAttribute()
        {
            // Added to the container before the wrapper list to keep the two file attribute lists
            // aligned.
            CustomFileAttribute newAttribut = new CustomFileAttribute();
            this.container.CustomFileAttributes.Add(newAttribut);
            FileAttributeData newAttributData = new FileAttributeData(newAttribut);
            this.fileAttributes.Add(newAttributData);

            return newAttributData;
        }
        #endregion FileAttributeDataContainerMethods        

        #region Fields

        /// <summary>
        /// The container
        /// </summary>
        private readonly ContainerBase container;
        
        /// <summary>
        /// The string attributes
        /// </summary>
        private IList<IStringAttributeData> stringAttributes;
        
        /// <summary>
        /// The file attributes
        /// </summary>
        private IList<IFileAttributeData> fileAttributes;

        #endregion Fields
    }
}
