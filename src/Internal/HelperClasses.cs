/*
 * Declares a delegate type that maps an element to its test point tree entries.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;


namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    internal delegate List<TestPointTreeElement> GetTestPointInfoDelegate(IBaseElement element);
}
