/*
 * Shows Windows Forms open and save file dialogs and keeps the last confirmed path in fPath.
 * LastKnownDirectory later trims that path to its folder. Both dialog methods join the filter
 * entries with pipes, set the starting folder and return fPath. An empty starting folder returns
 * an empty string without showing any dialog.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace GalreMex
{
    public class MeteorToolsObject : IDisposable
    {
        /// <summary>
        /// Empty until a dialog is confirmed; it is shared by both dialog methods and
        /// LastKnownDirectory.
        /// </summary>
        string fPath {get;set;}
        private bool disposed = false;
        public MeteorToolsObject()
        {
            fPath = string.Empty;
        }

        public string GetFileNameWithPathToOpen(string initialDirectory, string[] fileTypesFilter)
        {
            if (string.IsNullOrEmpty(initialDirectory)) return string.Empty;
            using (OpenFileDialog oFD = new OpenFileDialog())
            {
                StringBuilder sb = new StringBuilder();
                // Entries are joined with a pipe, so {"Text|*.txt", "All|*.*"} becomes
                // "Text|*.txt|All|*.*".
                for (int i = 0; i < fileTypesFilter.Length; i++)
                {
                    sb.Append(fileTypesFilter[i]);
                    if (i < fileTypesFilter.Length - 1) sb.Append("|");
                }
                oFD.Filter = sb.ToString();
                oFD.InitialDirectory = initialDirectory;
                // If the dialog is cancelled, fPath is left as it was, so the previous choice, or
                // an empty string, is returned.
                if (oFD.ShowDialog() == DialogResult.OK)
                {
                    fPath = oFD.FileName;
                }
                oFD.Dispose();
            }
            return fPath;
        }

        public string GetFileNameWithPathToSave(string initialDirectory, string[] fileTypesFilter)
        {
            if (string.IsNullOrEmpty(initialDirectory)) return string.Empty;
            using (SaveFileDialog sFD = new SaveFileDialog())
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < fileTypesFilter.Length; i++)
                {
                    sb.Append(fileTypesFilter[i]);
                    if (i < fileTypesFilter.Length - 1) sb.Append("|");
                }
                sFD.Filter = sb.ToString();
                sFD.InitialDirectory = initialDirectory;
                // Unlike the open method, cancelling returns an empty string, while fPath keeps
                // the earlier choice.
                if (sFD.ShowDialog() == DialogResult.OK)
                {
                    fPath = sFD.FileName;
                }
                else return string.Empty;
                sFD.Dispose();
            }
            return fPath;
        }

        public string LastKnownDirectory()
        {
            if (fPath == string.Empty) return string.Empty;
            // Cuts at the last backslash or slash, whichever comes last, so C:\a\b.txt gives C:\a
            // and /home/user/a.txt gives /home/user.
            return fPath.Substring(0, fPath.LastIndexOfAny(new[] { '\\', '/' }));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag, so a second call returns at once.
            if (disposed) return;
            disposed = true;
        }
    }
}
