namespace torneTec.SystemDesk.Components.TestPointMappingEditor
{
    /// <summary>
    /// Help context ids of the editor's pages.
    /// </summary>
    public enum EnumHelpIDs
    {
        DialogTestService = 20,
        DialogTestServiceAdvanced = 21
    }
}
