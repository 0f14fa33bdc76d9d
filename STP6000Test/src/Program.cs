/*
 * Starts the application by creating one CoreWrapperClass, setting its system memory divider to
 * 70, and running an STP6000TestForm that receives that core.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using VelmeTro.WinCE;

namespace VelmeTro.Embedded
{
	internal static class Program
    {
        static private VelmeTro.WinCE.CoreWrapperClass _theCore;

        [MTAThread]
		static void Main()
		{
            // Runs before the form is built so the form's constructor gets a non-null core.
            InitCore();

            // Show new form
            System.Windows.Forms.Application.Run(new STP6000TestForm(_theCore));
		}

        private static void InitCore()
        {
            if (_theCore == null)
            {
                _theCore = new CoreWrapperClass();
                if (_theCore != null)
                {
                    _theCore.SetSystemMemoryDivider(70);
                }
            }
        }

	}
}
