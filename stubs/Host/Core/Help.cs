// Stand-in for the host tool's help system (written from how this project calls it).
using System;

namespace torneTec.SystemDesk.Core
{
    public interface IHelpContext
    {
        void Show();
    }

    public static class HelpManager
    {
        public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber)
        {
            return new HelpContext(mainModuleNumber + "." + subModuleNumber);
        }

        public static IHelpContext CreateHelpContext(int mainModuleNumber, int subModuleNumber, int contextId)
        {
            return new HelpContext(mainModuleNumber + "." + subModuleNumber + "." + contextId);
        }

        private class HelpContext : IHelpContext
        {
            private readonly string page;

            public HelpContext(string page)
            {
                this.page = page;
            }

            public void Show()
            {
                Console.WriteLine("[help] page " + page);
            }
        }
    }
}
