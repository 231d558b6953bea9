using System.Collections.Generic;
using System.Drawing;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Строка таблицы информации; текст строки рисуется цветом строки.
    /// </summary>
    internal class InfoRow
    {
        private Graphics g;
        private Font font;
        public Color Color;
        public List<InfoCell> Cells = new List<InfoCell>();

        /// <summary>
        /// Raised after each added cell, so the table can widen its columns.
        /// </summary>
        public event InfoRowChanged Changed;

        public InfoRow(Graphics graphics, Font f, Color color)
        {
            g = graphics;
            font = f;
            Color = color;
        }

        public void AddCol(string text)
        {
            InfoCell cell;
            cell.Text = text;
            cell.Size = g.MeasureString(text, font);
            Cells.Add(cell);
            if (Changed != null) Changed(this);
        }

        /// <summary>
        /// The value is written with RoundValue decimals; NaN gives an empty cell.
        /// </summary>
        public void AddCol(float value)
        {
            AddCol(Str.ToString(value, HEdit2.Options.View.RoundValue));
        }

        public float Height
        {
            get
            {
                float h = 0;
                foreach (InfoCell c in Cells)
                    if (c.Size.Height > h) h = c.Size.Height;
                return h;
            }
        }
    }

    /// <summary>
    /// Таблица информации (статистика, погрешности). Столбец шириной в самую широкую свою ячейку,
    /// строка высотой в самую высокую; между ячейками и по краям отступ Margin.
    /// </summary>
    internal class InfoTable
    {
        public const int Margin = 4;

        private Graphics g;
        private Font font;
        private List<InfoRow> rows = new List<InfoRow>();
        private List<float> cols = new List<float>();

        public InfoTable(Graphics graphics, Font f)
        {
            g = graphics;
            font = f;
        }

        public InfoRow AddRow(Color color)
        {
            InfoRow row = new InfoRow(g, font, color);
            row.Changed += new InfoRowChanged(DoRowChanged);
            rows.Add(row);
            return row;
        }

        private void DoRowChanged(InfoRow row)
        {
            int i = row.Cells.Count - 1;
            float w = row.Cells[i].Size.Width;
            if (i >= cols.Count)
                cols.Add(w);
            else if (w > cols[i])
                cols[i] = w;
        }

        public float Width
        {
            get
            {
                float w = Margin;
                foreach (float c in cols) w += c + Margin;
                return w;
            }
        }

        public float Height
        {
            get
            {
                float h = Margin;
                foreach (InfoRow r in rows) h += r.Height + Margin;
                return h;
            }
        }

        /// <summary>
        /// Draws the table with its top left corner at (x, y) over a bg rectangle. The first column
        /// is left aligned, the others right aligned.
        /// </summary>
        public void Draw(float x, float y, Color bg)
        {
            g.FillRectangle(new SolidBrush(bg), x, y, Width, Height);
            float cy = y + Margin;
            foreach (InfoRow r in rows)
            {
                Brush b = new SolidBrush(r.Color);
                float cx = x + Margin;
                for (int i = 0; i < r.Cells.Count; i++)
                {
                    InfoCell c = r.Cells[i];
                    float tx = (i == 0) ? cx : cx + cols[i] - c.Size.Width;
                    g.DrawString(c.Text, font, b, tx, cy);
                    cx += cols[i] + Margin;
                }
                cy += r.Height + Margin;
            }
        }
    }
}
