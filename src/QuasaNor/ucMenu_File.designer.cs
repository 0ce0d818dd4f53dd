using Foundation;

namespace QuasaNor
{
    [Register ("ucMenu_File")]
    partial class ucMenu_File
    {
        [Outlet]
        bobsLabel lblCaseAs { get; set; }

        [Outlet]
        bobsLabel lblFile { get; set; }

        [Outlet]
        bobsLabel lblLoadOldfile { get; set; }

        [Outlet]
        bobsLabel lblNewProject { get; set; }

        [Outlet]
        bobsLabel lblReset { get; set; }

        [Outlet]
        bobsLabel lblSave { get; set; }

        [Outlet]
        bobsLabel lblSaveAs { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (lblCaseAs != null) {
                lblCaseAs.Dispose ();
                lblCaseAs = null;
            }

            if (lblReset != null) {
                lblReset.Dispose ();
                lblReset = null;
            }

            if (lblFile != null) {
                lblFile.Dispose ();
                lblFile = null;
            }

            if (lblLoadOldfile != null) {
                lblLoadOldfile.Dispose ();
                lblLoadOldfile = null;
            }

            if (lblNewProject != null) {
                lblNewProject.Dispose ();
                lblNewProject = null;
            }

            if (lblSave != null) {
                lblSave.Dispose ();
                lblSave = null;
            }

            if (lblSaveAs != null) {
                lblSaveAs.Dispose ();
                lblSaveAs = null;
            }
        }
    }
}
