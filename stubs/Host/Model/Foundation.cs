// Stand-in for the host tool's model foundation (written from how this project calls it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace torneTec.SystemDesk.Entities.EntityFoundation.Core
{
    public interface IBaseElement
    {
        string ElementType { get; }
    }

    /// <summary>A model element with a name, an owner, change and deletion notification.</summary>
    public class NamedEntity : IBaseElement, INotifyPropertyChanged
    {
        private string name;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler NotifyDeleted;

        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public NamedEntity Owner { get; internal set; }

        /// <summary>The names of the owners and of the element, e.g. "/System/Swc/Port".</summary>
        public string QualifiedName => (Owner == null ? string.Empty : Owner.QualifiedName) + "/" + name;

        /// <summary>The kind of element, e.g. "DataElement" for a DataElementValue.</summary>
        public virtual string ElementType => GetType().Name.EndsWith("Value") ? GetType().Name.Substring(0, GetType().Name.Length - 5) : GetType().Name;

        public bool IsDeleted { get; private set; }

        /// <summary>The owner's list that holds this element; Delete takes it out of there.</summary>
        internal IList OwnerList { get; set; }

        /// <summary>Raises NotifyDeleted (sender: this), then marks the element deleted.</summary>
        public void Delete()
        {
            NotifyDeleted?.Invoke(this, EventArgs.Empty);
            IsDeleted = true;
            OwnerList?.Remove(this);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString() => name;
    }
}

namespace torneTec.SystemDesk.Entities.EntityFoundation.TypedElements
{
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;

    /// <summary>An instance-side element (a value of some type).</summary>
    public class ValueElement : NamedEntity
    {
    }

    /// <summary>A type-side element kept in the system's library.</summary>
    public class LibraryElement : NamedEntity
    {
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Presentation
{
    using torneTec.SystemDesk.Entities.EntityFoundation.Core;

    public static class CommonHelper
    {
        private static readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

        /// <summary>A small image per element type (keyed by ElementType); null for other objects.</summary>
        public static KeyValuePair<string, Image>? GetImage(object element)
        {
            var baseElement = element as IBaseElement;
            if (baseElement == null)
            {
                return null;
            }
            Image image;
            if (!images.TryGetValue(baseElement.ElementType, out image))
            {
                int hash = baseElement.ElementType.GetHashCode();
                var bitmap = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.FromArgb(64 + (hash & 0x7F), 64 + ((hash >> 8) & 0x7F), 64 + ((hash >> 16) & 0x7F)));
                }
                images[baseElement.ElementType] = image = bitmap;
            }
            return new KeyValuePair<string, Image>(baseElement.ElementType, image);
        }
    }
}

// Namespaces the project's files name without using a type from them (a namespace needs a type
// to be seen from another assembly).
namespace torneTec.SystemDesk.Entities.SoftwareSystems.PhysicalDataTypes
{
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.DataAccesses
{
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Types
{
    internal static class NamespaceMarker
    {
    }
}

namespace torneTec.SystemDesk.Entities.RTE
{
    internal static class NamespaceMarker
    {
    }
}
