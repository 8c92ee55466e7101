/*
 * Checks SnakeCSharpWindow through its menu, key handler and timer. xUnit builds a new instance,
 * and so a new shown window, for each fact. The constructor reads the timer and the snake list out
 * of the form by reflection and takes the first control as the info label, so asserts can read
 * game state directly. Click, Press and Tick act for the player and the clock and run
 * synchronously, so each fact sets the exact order of moves. Dispose releases the form after each
 * fact.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
 
namespace SnakeCSharp.Tests
{
    // Drives the shown form as a player does: menu clicks, key presses and timer ticks.
    public class SnakeCSharpWindowTests : IDisposable
    {
        private const BindingFlags Ukryte = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly SnakeCSharpWindow window = new SnakeCSharpWindow();
        private readonly Timer t;
        private readonly LinkedList<Point> snake;
        private readonly Label info;
 
        public SnakeCSharpWindowTests()
        {
            // The field names must match the form's own, or GetField returns null and the cast
            // call fails.
            t = (Timer)typeof(SnakeCSharpWindow).GetField("t", Ukryte).GetValue(window);
            snake = (LinkedList<Point>)typeof(SnakeCSharpWindow).GetField("snake", Ukryte).GetValue(window);
            info = (Label)window.Controls[0];
            // Show creates the form's handle before any fact runs.
            window.Show();
        }
 
        public void Dispose()
        {
            window.Dispose();
        }
 
        /// <summary>
        /// Walks the menu one level per text; First throws if no item at that level has the text.
        /// </summary>
        private void Click(params string[] path)
        {
            Menu menu = window.Menu;
            foreach (string text in path)
                menu = menu.MenuItems.Cast<MenuItem>().First(m => m.Text == text);
            ((MenuItem)menu).PerformClick();
        }
 
        private void Press(Keys key)
        {
            // Calling OnKeyDown directly raises KeyDown without needing focus or a running message
            // loop.
            typeof(Control).GetMethod("OnKeyDown", Ukryte).Invoke(window, new object[] { new KeyEventArgs(key) });
        }
 
        private void Tick()
        {
            // OnTick raises Tick handlers whether or not the timer is enabled, so facts can move
            // the snake without clicking Start.
            typeof(Timer).GetMethod("OnTick", Ukryte).Invoke(t, new object[] { EventArgs.Empty });
        }
 
        // (10,10) -> (10,20) -> (10,30) -> (20,30) -> (20,20) -> (10,20), already on the trail.
        private void RunIntoTrail()
        {
            Tick();
            Tick();
            // A key press only sets the heading; the move happens on the following Tick.
            Press(Keys.Right);
            Tick();
            Press(Keys.Up);
            Tick();
            Press(Keys.Left);
            Tick();
        }
 
        [Fact]
        public void StartRunsTheTimerAndATickAddsTheCellBelow()
        {
            Click("Start");
            Assert.True(t.Enabled);
            Tick();
            // The head is First, and the starting cell (10,10) is still at the end after one tick.
            Assert.Equal(new[] { new Point(10, 20), new Point(10, 10) }, snake);
        }
 
        [Fact]
        public void ArrowKeysSteerAndOtherKeysKeepTheHeading()
        {
            void Step(Keys key, int dx, int dy)
            {
                Point head = snake.First.Value;
                Press(key);
                Tick();
                Assert.Equal(new Point(head.X + dx, head.Y + dy), snake.First.Value);
            }
            Step(Keys.Right, 10, 0);
            Step(Keys.Down, 0, 10);
            // Space is not an arrow key, so the snake keeps moving down.
            Step(Keys.Space, 0, 10);
            Step(Keys.Left, -10, 0);
            Step(Keys.Up, 0, -10);
        }
 
        [Fact]
        public void PauseStopsTheTimer()
        {
            Click("Start");
            Click("Pause");
            Assert.False(t.Enabled);
        }
 
        [Fact]
        public void RunningIntoTheTrailEndsTheGameWithTheScore()
        {
            Click("Start");
            RunIntoTrail();
            Assert.True(info.Visible);
            // The five ticks of RunIntoTrail leave the score at 5.
            Assert.Equal("Koniec gry. Ilość zdobytych punktów: 5", info.Text);
            Assert.False(t.Enabled);
        }
 
        [Fact]
        public void RestartAfterGameOverStartsAgainFromTheFirstCell()
        {
            Click("Start");
            RunIntoTrail();
            Click("Restart");
            Assert.Equal(new[] { new Point(10, 10) }, snake);
            Assert.False(info.Visible);
            Assert.True(t.Enabled);
 
            RunIntoTrail();
            // The second-to-last cell is (10,20), so the second run builds on the reset single
            // cell and not on the first run's trail.
            Assert.Equal(new Point(10, 20), snake.Last.Previous.Value);
            Assert.True(info.Visible);
            Assert.Equal("Koniec gry. Ilość zdobytych punktów: 5", info.Text);
        }
 
        [Fact]
        public void PoziomSetsThePace()
        {
            Click("Poziom trudności", "Poziom 3");
            // Poziom 3 gives a 100 ms tick, and Poziom 1 gives 200 ms.
            Assert.Equal(100, t.Interval);
            Click("Poziom trudności", "Poziom 1");
            Assert.Equal(200, t.Interval);
        }
 
        [Fact]
        public void WyjscieClosesTheWindow()
        {
            Click("Wyjscie");
            // Choosing Wyjscie disposes the form.
            Assert.True(window.IsDisposed);
        }
    }
}
