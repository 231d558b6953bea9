/*
 * Page header glyph, 50 units high by default, with a Locked flag that Assign copies. Updating it
 * passes the update on to its parent.
 */
namespace melteNor.HE2.Print {
	public class PrintHead : Glyph  {
		private bool _locked = false;

		public PrintHead() {
			_bounds.Height = 50;
		}

		public bool Locked {
			get { return _locked; }
			set { _locked = value; }
		}

		public override void Assign(Glyph source) {
			Locked = ((PrintHead)source).Locked;
			base.Assign(source);
		}

		public override void Accept(GlyphVisitor visitor) {
			visitor.VisitHead(this);
		}

		public override void Update() {
			if (Parent != null) Parent.Update();
		}

		public override string ToString() {
			return "Заголовок";
		}
	}
}
