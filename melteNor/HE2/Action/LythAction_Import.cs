using System;
using System.Drawing;
using melteNor.HE2.Lyth;
using System.Windows.Forms;

namespace melteNor.HE2.Action
{
    sealed class LythAction_Import : ActionBase
    {
        public LythAction_Import()
            :base("Lyth.Import", "Импорт", null, true)
        { }

        public override bool Enabled { get { return HEdit2.Document != null; } }

        /// <summary>
        /// An existing image column keeps its range and only swaps in the new image. Otherwise a new
        /// column with depth range 0 to 100 is attached only if the properties dialog is accepted;
        /// on cancel the image is released.
        /// </summary>
        protected override bool DoExecute()
        {
            if (HEdit2.Document == null) return false;
            Image image = OpenImage();
            if (image == null) return false;
            LythColImage lyth = HEdit2.Document.Lyth as LythColImage;
            if (lyth != null)
            {
                lyth.Image = image;
                return true;
            }
            else
            {
                lyth = new LythColImage(image, new melteNor.Range(0, 100));
                if (LythAction_Properties.Dialog(lyth))
                {
                    HEdit2.Document.Lyth = lyth;
                    return true;
                }
                image.Dispose();
            }
            return false;
        }

        public static Image OpenImage()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Images|*.emf;*.wmf;*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.exif;*.tiff";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Image.FromFile keeps the file locked for as long as the image is alive.
                return Image.FromFile(dlg.FileName);
            }
            return null;
        }
    }
}
