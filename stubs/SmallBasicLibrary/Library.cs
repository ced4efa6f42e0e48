// Stand-in for the rest of the Small Basic library that the program calls, over Windows Forms.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
    public delegate void SmallBasicCallback();

    public static class Controls
    {
        private static int count;

        public static event SmallBasicCallback ButtonClicked;

        public static Primitive LastClickedButton { get; private set; }

        internal static void Reset() { ButtonClicked = null; }

        public static Primitive AddButton(Primitive caption, Primitive left, Primitive top)
        {
            string name = "Button" + ++count;
            var button = new Button { Name = name, Text = caption.ToString(), Location = new Point((int)left.Number, (int)top.Number) };
            button.Click += delegate { LastClickedButton = name; ButtonClicked?.Invoke(); };
            GraphicsWindow.Window.Controls.Add(button);
            button.BringToFront();
            return name;
        }

        public static void SetSize(Primitive name, Primitive width, Primitive height)
        {
            GraphicsWindow.Window.Controls[name.ToString()].Size = new Size((int)width.Number, (int)height.Number);
        }

        public static void HideControl(Primitive name) { GraphicsWindow.Window.Controls[name.ToString()].Visible = false; }

        public static void Remove(Primitive name) { GraphicsWindow.Window.Controls.RemoveByKey(name.ToString()); }
    }

    public static class Shapes
    {
        private static int count;

        public static Primitive AddText(Primitive text) { return Add("Text", GraphicsWindow.NewText(text)); }

        // The program joins its paths with a backslash, as on Windows.
        public static Primitive AddImage(Primitive path)
        {
            // Only a local file is read here; the real library also accepts a web address or the
            // name of an image loaded through ImageList.
            Image image = Image.FromFile(path.ToString().Replace('\\', Path.DirectorySeparatorChar));
            return Add("Image", new Item { Image = image, Size = image.Size });
        }

        private static Primitive Add(string kind, Item item)
        {
            item.Name = kind + ++count;
            GraphicsWindow.Window.Add(item, 0, 0);
            return item.Name;
        }

        private static Item Find(Primitive name) { return GraphicsWindow.Window.Items.Find(item => item.Name == name.ToString()); }

        public static void Move(Primitive name, Primitive x, Primitive y) { GraphicsWindow.Window.Place(Find(name), x, y); }

        public static void SetText(Primitive name, Primitive text)
        {
            Find(name).Text = text.ToString();
            GraphicsWindow.Window.Invalidate();
        }

        public static void Remove(Primitive name)
        {
            GraphicsWindow.Window.Items.Remove(Find(name));
            GraphicsWindow.Window.Invalidate();
        }
    }

    public static class Math
    {
        private static readonly Random random = new Random();

        public static Primitive GetRandomNumber(Primitive maxNumber) { return random.Next(1, (int)maxNumber.Number + 1); }

        public static Primitive SquareRoot(Primitive number) { return System.Math.Sqrt(number.Number); }
    }

    public static class Text
    {
        public static Primitive GetCharacter(Primitive characterCode) { return ((char)(int)characterCode.Number).ToString(); }
    }

    public static class Program
    {
        public static Primitive Directory { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); } }

        // Closing the window ends EndProgram's loop, so _Main returns.
        public static void End() { GraphicsWindow.Window.Close(); }
    }

    // The program shows no text window, so there is nothing to wait for.
    public static class TextWindow
    {
        public static void PauseIfVisible() { }
    }
}

namespace Microsoft.SmallBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        // Each program starts with a new window and no handlers.
        public static void BeginProgram()
        {
            GraphicsWindow.Reset();
            Controls.Reset();
        }

        // The window stays open, driven by the program's handlers, until it is closed.
        public static void EndProgram() { Application.Run(GraphicsWindow.Window); }
    }
}
