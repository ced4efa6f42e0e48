// Stand-in for the Small Basic library's graphics window, over Windows Forms (the real one is WPF,
// which does not run here). What is drawn and the shapes are items, painted in the order added.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
    public static class GraphicsWindow
    {
        internal static Window Window;
        private static Color brush;
        private static string fontName;
        private static float fontSize;

        public static event SmallBasicCallback KeyDown;

        public static Primitive LastKey { get; private set; }

        /// <summary>
        /// Width, Height and the other settings below can only be set here; the real library also
        /// lets the program read them back.
        /// </summary>
        public static Primitive Width { set { Window.ClientSize = new Size((int)value.Number, Window.ClientSize.Height); } }
        public static Primitive Height { set { Window.ClientSize = new Size(Window.ClientSize.Width, (int)value.Number); } }
        /// <summary>
        /// Only color names are understood here, through Color.FromName; a hex value such as
        /// "#FF0000", which the real library accepts, gives a color that is not known.
        /// </summary>
        public static Primitive BackgroundColor { set { Window.BackColor = Color.FromName(value.ToString()); } }
        public static Primitive Title { set { Window.Text = value.ToString(); } }
        public static Primitive FontName { set { fontName = value.ToString(); } }
        public static Primitive FontSize { set { fontSize = (float)value.Number; } }
        public static Primitive BrushColor { set { brush = Color.FromName(value.ToString()); } }

        internal static void Reset()
        {
            Window = new Window();
            KeyDown = null;
            brush = Color.Black;
            fontName = Window.Font.Name;
            fontSize = 12;
        }

        public static void DrawText(Primitive x, Primitive y, Primitive text) { Window.Add(NewText(text), x, y); }

        internal static Item NewText(Primitive text)
        {
            return new Item { Text = text.ToString(), Color = brush, Font = new Font(fontName, fontSize, GraphicsUnit.Pixel) };
        }

        public static void FillRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
        {
            Window.Add(new Item { Color = brush, Size = new SizeF((float)width.Number, (float)height.Number) }, x, y);
        }

        public static void Clear()
        {
            Window.Items.Clear();
            Window.Invalidate();
        }

        public static void ShowMessage(Primitive text, Primitive title)
        {
            MessageBox.Show(Window, text.ToString(), title.ToString());
            // Without a window manager nothing hands the keys back to the window when the dialog closes.
            Window.Focus();
        }

        internal static void OnKeyDown(Keys key)
        {
            LastKey = key.ToString();
            KeyDown?.Invoke();
        }
    }

    internal sealed class Item
    {
        public string Name, Text;
        public Image Image;
        public Font Font;
        public Color Color;
        public PointF Location;
        public SizeF Size;
    }

    internal sealed class Window : Form
    {
        internal readonly List<Item> Items = new List<Item>();

        public Window() { DoubleBuffered = true; }

        internal void Add(Item item, Primitive x, Primitive y)
        {
            Items.Add(item);
            Place(item, x, y);
        }

        internal void Place(Item item, Primitive x, Primitive y)
        {
            item.Location = new PointF((float)x.Number, (float)y.Number);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (Item item in Items)
                using (var brush = new SolidBrush(item.Color))
                    if (item.Image != null) e.Graphics.DrawImage(item.Image, new RectangleF(item.Location, item.Size));
                    else if (item.Text != null) e.Graphics.DrawString(item.Text, item.Font, brush, item.Location);
                    else e.Graphics.FillRectangle(brush, new RectangleF(item.Location, item.Size));
        }

        // Every key goes to the program, arrow keys too, before a button can take them.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            GraphicsWindow.OnKeyDown(keyData & Keys.KeyCode);
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
