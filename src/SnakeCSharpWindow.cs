/*
 * Runs a grid-based snake game in a fixed-size window: a timer drives movement, arrow keys set the
 * direction, and painting both draws the body and detects game over. Each tick adds a point and
 * pushes a new head one 10-pixel step along dir, then forces a repaint. The tail is never removed,
 * so the body grows by one cell per tick. The paint handler stops the timer when the head meets an
 * older cell. The menu starts, pauses, restarts, changes speed or closes the form, all through the
 * shared snake list, dir, punkty and timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
 
namespace SnakeCSharp
{
    public class SnakeCSharpWindow : Form
    {
        private Timer t = new Timer();
        /// <summary>
        /// Head is First; each node is the top-left corner of a 10x10 cell.
        /// </summary>
        private LinkedList<Point> snake = new LinkedList<Point>();
        /// <summary>
        /// Step added to the head on every tick; the game starts moving down one cell.
        /// </summary>
        private Point dir = new Point(0, 10);
        private const int Y_ekranu = 480;
        private Label Info = new Label();
        private Label label1 = new Label();
        private MainMenu menu1 = new MainMenu();
        private MenuItem menuItem1 = new MenuItem();
 
        /// <summary>
        /// Score: one point per tick survived, shown in Info when the game ends.
        /// </summary>
        int punkty; 
 
        public SnakeCSharpWindow()
        {
            this.Info.Visible = false;
            this.Info = new Label();
            this.Info.AutoSize = true;
            this.Info.Name = "label2";
            this.Info.Size = new System.Drawing.Size(35, 13);
            this.Info.TabIndex = 0;
            this.Info.Text = "";
            this.Info.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Info.Location = new System.Drawing.Point(113, 89);
            this.Info.ForeColor = System.Drawing.Color.Red;
            this.Info.Top = 5;
            this.Info.Left = 50;
 
 
            // The client area is 640x480, and FixedSingle keeps the user from resizing the window.
            this.ClientSize = new Size(640, SnakeCSharpWindow.Y_ekranu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "Tron";
            this.Text = "Tron C#";
            
            this.Paint += new PaintEventHandler(SnakeCSharpWindow_Paint);
            this.KeyDown += new KeyEventHandler(SnakeCSharpWindow_KeyDown);
 
            this.Menu = menu1;
 
            this.Controls.Add(this.Info);
 
            menuItem1.Text = "Poziom trudności";
            menuItem1.MenuItems.Add("Poziom 1", new EventHandler(this.PoziomOnClick));
            menuItem1.MenuItems.Add("Poziom 2", new EventHandler(this.PoziomOnClick));
            menuItem1.MenuItems.Add("Poziom 3", new EventHandler(this.PoziomOnClick));
            menuItem1.MenuItems.Add("Poziom 4", new EventHandler(this.PoziomOnClick));
 
            menu1.MenuItems.Add("Start", new EventHandler(this.StartOnClick));
            menu1.MenuItems.Add("Pause", new EventHandler(this.StopOnClick));
            menu1.MenuItems.Add("Restart", new EventHandler(this.RestartOnClick));
 
            menu1.MenuItems.Add("");
 
            menu1.MenuItems.Add(menuItem1);
            menu1.MenuItems.Add("");

            menu1.MenuItems.Add("Wyjscie", new EventHandler(this.WyjscieOnClick));
 
            // The timer is set up but not started, so movement begins only through Start or
            // Restart.
            t.Tick += new System.EventHandler(this.t_Tick);
            t.Interval = 200; //czas odswiezania
 
            // The snake starts as a single cell so the first tick has a head to extend.
            this.snake.AddFirst(new Point(10, 10));
        }
        
        private void WyjscieOnClick(object sender, EventArgs e)
        {
            Close();
        }
        private void StartOnClick(object sender, EventArgs e)
        {
            t.Start();
        }
        private void StopOnClick(object sender, EventArgs e)
        {
            t.Stop();
        }
        private void PoziomOnClick(object sender, EventArgs e)
        {
            // Poziom 1 to 4 sit at Index 0 to 3: 200, 150, 100 and 50 ms.
            t.Interval = 200 - 50 * ((MenuItem)sender).Index;
        }
        /// <summary>
        /// Puts the snake, score and direction back to the constructor's starting values and hides
        /// the game-over text; the chosen difficulty interval is kept.
        /// </summary>
        private void RestartOnClick(object sender, EventArgs e)
        {
            t.Stop();
            snake.Clear();
            snake.AddFirst(new Point(10, 10));
            punkty = 0;
            this.dir = new Point(0, 10);
            this.Info.Visible = false;
 
            t.Start();
        }
 
        /// <summary>
        /// Only the direction is stored here; the move happens on the next tick, so several presses
        /// between ticks leave just the last one in effect.
        /// </summary>
        private void SnakeCSharpWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // na podstawie wciskanego klawisza zmiana kierunku
            if (e.KeyCode == Keys.Left)
                this.dir = new Point(-10, 0);
            if (e.KeyCode == Keys.Right)
                this.dir = new Point(10, 0);
            if (e.KeyCode == Keys.Up)
                this.dir = new Point(0, -10);
            if (e.KeyCode == Keys.Down)
                this.dir = new Point(0, 10);
        }
 
        private void SnakeCSharpWindow_Paint(object sender, PaintEventArgs e)
        {
            int licznik = 0; 
            // wyświetlenie węża, obsługa kolizji z samym sobą
            foreach (var pixel in snake)
            {
            e.Graphics.FillRectangle(Brushes.Black, pixel.X, pixel.Y, 10, 10);
               
            // Node 0 is the head itself, so it is skipped; any later node with the head's
            // coordinates means the snake ran into its own body, e.g. pressing Up while moving
            // down puts the new head on the cell just behind it.
            if ( licznik != 0 ) //sprawdzam, czy mam do czynienia z jednym z pikseli "głowy" węża i wypisuję punkty przy zetknięciu
                { 
                if (snake.First.Value.X == pixel.X)
                    if (snake.First.Value.Y == pixel.Y)
                    { 
                        this.Info.Text = "Koniec gry. Ilość zdobytych punktów: " + punkty.ToString();
                        this.Info.Visible = true;
                        t.Stop(); 
                    }
                }
 
            licznik++; 
            }           
 
        }
 
        private void t_Tick(object sender, EventArgs e)
        {
            punkty++;  
 
            // New head is old head plus dir, e.g. head (10,10) with dir (0,10) gives (10,20).
            snake.AddFirst(new Point(this.snake.First.Value.X + dir.X, this.snake.First.Value.Y + dir.Y));
 
            // Refresh repaints at once, so the collision check in the paint handler runs right
            // after each move.
            this.Refresh();
        }
 
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label1.Location = new System.Drawing.Point(109, 9);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(60, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // SnakeCSharpWindow
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.label1);
            this.Name = "SnakeCSharpWindow";
            this.ResumeLayout(false);
            this.PerformLayout();
 
        }
    }
}
