/*
 * Clears the document's Lyth by setting it to null. The action is enabled only when a document
 * exists and its Lyth is a LythColImage.
 */
using System;
using melteNor.HE2.Lyth;

namespace melteNor.HE2.Action
{
    sealed class LythAction_Delete : ActionBase
    {
        public LythAction_Delete()
            :base("Lyth.Delete", "Удалить", null, true)
        { }

        public override bool Enabled {  get { if (HEdit2.Document == null) return false; return HEdit2.Document.Lyth is LythColImage; } }

        protected override bool DoExecute()
        {
            if (HEdit2.Document == null) return false;
            HEdit2.Document.Lyth = null;
            return true;
        }
    }
}
