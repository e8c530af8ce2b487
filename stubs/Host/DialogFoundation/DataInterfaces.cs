// Stand-in for the host tool's dialog foundation: the data the shared editors edit (written from how this project calls it).
using System;
using System.Collections.Generic;

namespace torneTec.SystemDesk.DialogFoundation.ComplexControls
{
    /// <summary>Name and description of an entity; a refused value is thrown as an exception.</summary>
    public interface INameDescriptionData
    {
        string EntityName { get; set; }
        string Description { get; set; }
        bool IsNameWriteable { get; }
        bool IsDescriptionWriteable { get; }
    }

    public interface IAuthorData
    {
        string Author { get; set; }
        bool IsAuthorWriteable { get; }
    }

    /// <summary>Edit copy of a custom string attribute: Apply writes it back, Cancel reloads it.</summary>
    public interface IStringAttributeData
    {
        string CustomStringAttributeName { get; set; }
        string CustomStringAttributeValue { get; set; }
        object CustomStringAttributeObject { get; }
        bool IsValid { get; }
        void Apply();
        void Cancel();
    }

    /// <summary>Edit copy of a custom file attribute: Apply writes it back, Cancel reloads it.</summary>
    public interface IFileAttributeData
    {
        string CustomFileAttributeName { get; set; }
        Uri CustomFileAttributeValue { get; set; }
        object CustomFileAttributeObject { get; }
        bool IsValid { get; }
        void Apply();
        void Cancel();
    }

    public interface IStringAttributeDataContainer
    {
        IList<IStringAttributeData> StringAttributeDataList { get; set; }
        bool IsStringAttributeDataListWriteable { get; }
        IStringAttributeData AddNewCustomStringAttribute();
        IStringAttributeData PropetiesOfCustomStringAttribute(int selectedIndex);
        bool RemoveCustomStringAttribute(int selectedIndex);
    }

    public interface IFileAttributeDataContainer
    {
        IList<IFileAttributeData> FileAttributeDataList { get; set; }
        bool IsFileAttributeDataListWriteable { get; }
        IFileAttributeData AddNewCustomFileAttribute();
        IFileAttributeData PropetiesOfCustomFileAttribute(int selectedIndex);
        bool RemoveCustomFileAttribute(int selectedIndex);
        void OpenFile(Uri file);
    }
}
