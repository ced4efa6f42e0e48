/*
 * Drives the game through its window. xUnit builds a new instance per test, whose constructor
 * starts _Main on a fresh thread and waits for the window to get a handle. The test then clicks
 * buttons and feeds key-down messages on the window's thread through Invoke, reads the stub's
 * Items list to see what is drawn, and reads or writes the program's private static fields by
 * reflection to pin positions. Dispose closes the window if the game still runs and requires the
 * thread to end within five seconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

// The program's state is static, so one game runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts _Main on its own thread, as Main does, and uses the window it opens.
public class GameTests : IDisposable
{
    private readonly Thread game = new Thread(_SmallBasicProgram._Main);
    private readonly Form window;

    public GameTests()
    {
        game.Start();
        // The IsDisposed check skips the previous test's closed window, which the static field
        // still holds until BeginProgram replaces it; the handle check matters because Invoke
        // cannot run on a control that has no handle yet.
        window = WaitFor(() => GraphicsWindow.Window != null && !GraphicsWindow.Window.IsDisposed && GraphicsWindow.Window.IsHandleCreated ? GraphicsWindow.Window : null);
    }

    public void Dispose()
    {
        // Close has to run on the window's thread; once the game has ended on its own, for example
        // through an exit button, the window is gone, so Invoke is skipped.
        if (game.IsAlive) Run(window.Close);
        Assert.True(game.Join(5000));
    }

    /// <summary>
    /// Polls up to 100 times, sleeping 100 ms after each miss, so it gives up after about ten
    /// seconds; a hit on the first try returns at once.
    /// </summary>
    private static T WaitFor<T>(Func<T> find) where T : class
    {
        T found;
        for (int i = 0; i < 100; i++, Thread.Sleep(100))
            if ((found = find()) != null) return found;
        throw new TimeoutException();
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns the window and blocks until it
    /// finishes, so every touch of the window or Items goes through Run.
    /// </summary>
    private T Run<T>(Func<T> action) { return (T)window.Invoke(action); }
    private void Run(Action action) { window.Invoke(action); }

    /// <summary>
    /// Gives null when no button has this caption, and throws when more than one does.
    /// </summary>
    private Button Button(string caption) { return Run(() => window.Controls.OfType<Button>().SingleOrDefault(b => b.Text == caption)); }

    /// <summary>
    /// PerformClick runs the program's ButtonClicked handler synchronously, so Click returns only
    /// after that handler finishes.
    /// </summary>
    private void Click(string caption) { Run(Button(caption).PerformClick); }

    private void Press(Keys key)
    {
        Run(() =>
        {
            // 0x100 is WM_KEYDOWN; PreProcessMessage passes it to the stub's ProcessCmdKey, which
            // raises the program's KeyDown without real keyboard focus.
            Message message = Message.Create(window.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            return window.PreProcessMessage(ref message);
        });
    }

    /// <summary>
    /// Copies the list on the window's thread so that later queries do not walk a list the game may
    /// be changing.
    /// </summary>
    private List<Item> Items { get { return Run(() => GraphicsWindow.Window.Items.ToList()); } }

    /// <summary>
    /// Single also asserts that exactly one drawn item shows this text.
    /// </summary>
    private PointF Place(string text) { return Items.Single(item => item.Text == text).Location; }

    /// <summary>
    /// Keeps drawing order, so index 1 and index 2 are Superman and Batman, as StartShowsGameScreen
    /// checks.
    /// </summary>
    private List<PointF> Images { get { return Items.Where(item => item.Image != null).Select(item => item.Location).ToList(); } }

    /// <summary>
    /// Returns null for a misspelled name, and GetValue or SetValue on it then throws.
    /// </summary>
    private static FieldInfo Field(string name) { return typeof(_SmallBasicProgram).GetField(name, BindingFlags.NonPublic | BindingFlags.Static); }

    private static double Number(string name) { return double.Parse(Field(name).GetValue(null).ToString()); }

    private static PointF Corner(string x, string y) { return new PointF((float)Number(x), (float)Number(y)); }

    private static double Distance(PointF a, PointF b) { return System.Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)); }

    // Puts Superman, Batman and the treasure at the given corners, through the program's own fields.
    private void SetPlaces(params int[] places)
    {
        string[] names = { "superx", "supery", "batx", "baty", "treasurex", "treasurey" };
        // The order is superx, supery, batx, baty, treasurex, treasurey; passing fewer than six
        // values throws.
        Run(() => { for (int i = 0; i < names.Length; i++) Field(names[i]).SetValue(null, (Primitive)places[i]); });
    }

    private void StartAndWinAsSuperman()
    {
        Click("ТОГЛООМ ЭХЛҮҮЛЭХ");
        // Superman ends up 100 to the right of the treasure on the same row, so one Left gives
        // Superman the win.
        SetPlaces(200, 300, 600, 300, 100, 300);
        Press(Keys.Left);
    }

    [Fact]
    public void MenuShowsTitleAndThreeButtons()
    {
        Assert.Equal("Супермен vs Бэтмен Эрдэнэсийн Уралдаан", window.Text);
        Assert.Equal(new Size(900, 600), window.ClientSize);
        Assert.Equal(Color.White.ToArgb(), window.BackColor.ToArgb());
        Assert.Equal(new PointF(375, 60), Place("Superman VS Batman"));
        Assert.Equal(new PointF(375, 110), Place("Эрдэнэсийн Уралдаан"));
        Assert.All(Items, item => Assert.Equal(Color.Navy, item.Color));
        Assert.Equal(new Rectangle(330, 180, 240, 40), Button("ТОГЛООМ ЭХЛҮҮЛЭХ").Bounds);
        Assert.Equal(new Rectangle(330, 240, 240, 40), Button("ТОГЛООМЫН ЗААВАР").Bounds);
        Assert.Equal(new Rectangle(330, 300, 240, 40), Button("ГАРАХ").Bounds);
        // The thread is still alive because _Main waits in EndProgram's Application.Run until the
        // window closes.
        Assert.True(game.IsAlive);
    }

    [Fact]
    public void HowToPlayOpensModalDialogAndMenuStillWorks()
    {
        // The click returns only when the dialog is closed.
        var click = System.Threading.Tasks.Task.Run(() => Click("ТОГЛООМЫН ЗААВАР"));
        Form dialog = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "ТОГЛООМЫН ЗААВАР" && form.Visible));
        // The task is still blocked inside the modal dialog.
        Assert.False(click.IsCompleted);
        dialog.Invoke(new Action(dialog.Controls.OfType<Button>().Single().PerformClick));
        Assert.True(click.Wait(5000));
        // Exiting afterwards shows that the menu's handler still works once the dialog is gone.
        Click("ГАРАХ");
        Assert.True(game.Join(5000));
    }

    [Fact]
    public void ExitFromMenuEndsProgram()
    {
        Click("ГАРАХ");
        Assert.True(game.Join(5000));
        Assert.True(window.IsDisposed);
    }

    [Fact]
    public void StartShowsGameScreen()
    {
        Click("ТОГЛООМ ЭХЛҮҮЛЭХ");
        // Every menu button must be hidden or gone once play starts.
        Assert.All(Run(() => window.Controls.Cast<Control>().ToList()), control => Assert.False(control.Visible));
        Item bar = Items[0];
        Assert.Equal(new RectangleF(0, 0, 900, 40), new RectangleF(bar.Location, bar.Size));
        Assert.Equal(Color.DarkBlue, bar.Color);
        Assert.Equal(new PointF(10, 10), Place("Супермен"));
        Assert.Equal(new PointF(800, 10), Place("Бэтмен"));
        Assert.Equal(new PointF(380, 10), Place("СУПЕРМЕН-Ы ЭЭЛЖ"));
        Assert.All(Items.Where(item => item.Text != null), item => Assert.Equal(Color.White, item.Color));
        // Drawing order is treasure, Superman, Batman, and each image's top-left corner equals the
        // position held in its fields.
        Assert.Equal(new[] { Corner("treasurex", "treasurey"), Corner("superx", "supery"), Corner("batx", "baty") }, Images);
    }

    [Fact]
    public void PlayersTakeTurnsMoving()
    {
        Click("ТОГЛООМ ЭХЛҮҮЛЭХ");
        SetPlaces(400, 300, 600, 300, 100, 500);
        // One Left moves Superman 20 pixels, 400 to 380, and the turn label keeps its spot at
        // (380, 10) with new text.
        Press(Keys.Left);
        Assert.Equal(new PointF(380, 300), Images[1]);
        Assert.Equal(new PointF(380, 10), Place("БЭТМЕН-Ы ЭЭЛЖ"));
        // A moves Batman on his own turn, 600 to 580.
        Press(Keys.A);
        Assert.Equal(new PointF(580, 300), Images[2]);
        Assert.Equal(new PointF(380, 10), Place("СУПЕРМЕН-Ы ЭЭЛЖ"));
    }

    [Fact]
    public void WinShowsResultAndIgnoresKeys()
    {
        StartAndWinAsSuperman();
        Assert.Empty(Images);
        Assert.DoesNotContain(Items, item => item.Text == "Супермен" || item.Text == "Бэтмен" || item.Text == "БЭТМЕН-Ы ЭЭЛЖ");
        Item panel = Items[1], message = Items[2];
        Assert.Equal(new RectangleF(200, 200, 500, 150), new RectangleF(panel.Location, panel.Size));
        Assert.Equal(Color.DarkBlue, panel.Color);
        Assert.Equal("СУПЕРМЕН ХОЖЛОО!", message.Text);
        Assert.Equal(new PointF(280, 250), message.Location);
        Assert.Equal(Color.Gold, message.Color);
        // The stub builds fonts in pixels, so Font.Size reads back the 32 the program set.
        Assert.Equal(32, message.Font.Size);
        Assert.Equal(new Rectangle(350, 320, 200, 60), Button("Гарах").Bounds);
        Press(Keys.A);
        // After a win, Batman's key no longer moves him.
        Assert.Equal(600, Number("batx"));
    }

    [Fact]
    public void ExitFromResultEndsProgram()
    {
        StartAndWinAsSuperman();
        Click("Гарах");
        Assert.True(game.Join(5000));
    }

    [Fact]
    public void PlacementKeepsPlayersApartAndAwayFromTreasure()
    {
        Click("ТОГЛООМ ЭХЛҮҮЛЭХ");
        for (int i = 0; i < 200; i++)
        {
            // Calls the private startgame directly, on the window's thread; the 200 repetitions
            // give a rare bad random placement a chance to show up.
            Run(() => typeof(_SmallBasicProgram).GetMethod("startgame", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            PointF treasure = Corner("treasurex", "treasurey"), superman = Corner("superx", "supery"), batman = Corner("batx", "baty");
            // The treasure must lie in x 21 to 820 and y 51 to 550.
            Assert.True(treasure.X >= 21 && treasure.X <= 820 && treasure.Y >= 51 && treasure.Y <= 550);
            Assert.True(Distance(superman, batman) > 100);
            Assert.True(Distance(superman, treasure) > 100 && Distance(batman, treasure) > 100);
        }
    }

    private void AssertSupermanStillAt(double x, double y)
    {
        Assert.Equal(new[] { x, y }, new[] { Number("superx"), Number("supery") });
        Assert.Equal(1, Number("currentplayer"));
        Assert.Equal(new PointF(380, 10), Place("СУПЕРМЕН-Ы ЭЭЛЖ"));
    }

    [Fact]
    public void RefusedMovesAndOtherKeysKeepPositionAndTurn()
    {
        Click("ТОГЛООМ ЭХЛҮҮЛЭХ");
        SetPlaces(40, 520, 400, 300, 700, 100);
        // From (40, 520), Left toward x 20 and Down toward y 540 must both be refused, while A and
        // Space are not Superman's keys.
        Press(Keys.Left);
        Press(Keys.Down);
        Press(Keys.A);
        Press(Keys.Space);
        AssertSupermanStillAt(40, 520);
        SetPlaces(400, 300, 470, 300, 700, 100);
        // Right would bring Superman to 420, only 50 from Batman, and must be refused; with Batman
        // at 480 the same move leaves them 60 apart and goes through.
        Press(Keys.Right);
        AssertSupermanStillAt(400, 300);
        SetPlaces(400, 300, 480, 300, 700, 100);
        Press(Keys.Right);
        Assert.Equal(420, Number("superx"));
    }

    [Fact]
    public void BatmanWinsWhenHeReachesTheTreasure()
    {
        Click("ТОГЛООМ ЭХЛҮҮЛЭХ");
        SetPlaces(400, 300, 200, 300, 100, 300);
        // Superman moves away from the treasure, 400 to 420, to hand Batman the turn.
        Press(Keys.Right);
        // Batman moves from 200 to 180, toward the treasure at 100, and that wins; the result text
        // is the last item drawn.
        Press(Keys.A);
        Assert.Equal("БЭТМЕН ХОЖЛОО!", Items.Last().Text);
    }
}
