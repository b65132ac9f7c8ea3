using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Globals ist statisch und WinForms braucht einen Faden: die Tests laufen nacheinander
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Texteditor.Tests
{
    /// <summary>
    /// Bedient Form10 wie ein Benutzer: Menüs, Maus auf der Zeichenfläche, Antworten auf Dialoge
    /// </summary>
    static class Bedienung
    {
        /// <summary>
        /// Globals.Path is set before the form is built, because a form started with a path is
        /// expected to have loaded that file once Starte returns. DoEvents lets the handlers queued
        /// by Show run first.
        /// </summary>
        public static Form10 Starte(string pfad = "")
        {
            Globals.Path = pfad;
            Form10 form = new Form10();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Feld<T>(Form10 form, string name)
        {
            // Reads a private instance field by name. A misspelled name makes GetField return null
            // and fails with a NullReferenceException. A field of a different type fails the cast.
            return (T)typeof(Form10).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Klicke(Form10 form, string name)
        {
            Feld<ToolStripItem>(form, name).PerformClick();
        }

        /// <summary>
        /// Löst ein Mausereignis ("MouseDown", "MouseMove", "MouseUp", "MouseClick") über dem Bildpixel (x, y) aus
        /// </summary>
        public static void Maus(Form10 form, string ereignis, MouseButtons taste, int x, int y)
        {
            PictureBox preview = Feld<PictureBox>(form, "Preview");
            // Turns the 1-based image pixel into the centre of its cell on the zoomed preview,
            // away from the cell edges. With ToReso 12 and x = 3 this gives 2 * 12 + 6 = 30.
            MouseEventArgs e = new MouseEventArgs(taste, 1, (x - 1) * Globals.ToReso + Globals.ToReso / 2, (y - 1) * Globals.ToReso + Globals.ToReso / 2, 0);
            // Calls the protected OnMouseDown, OnMouseMove and so on directly, so the handlers run
            // without real input. The event name must match such a method exactly.
            typeof(Control).GetMethod("On" + ereignis, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(preview, new object[] { e });
        }

        /// <summary>
        /// Zieht mit gedrückter Taste von (x1, y1) nach (x2, y2) und lässt dort los
        /// </summary>
        public static void Ziehe(Form10 form, int x1, int y1, int x2, int y2)
        {
            Maus(form, "MouseDown", MouseButtons.Left, x1, y1);
            Maus(form, "MouseMove", MouseButtons.Left, x2, y2);
            Maus(form, "MouseUp", MouseButtons.Left, x2, y2);
        }

        /// <summary>
        /// Holds the timer of the latest Antworte call, so the next call can stop it.
        /// </summary>
        static Timer antwortet;

        /// <summary>
        /// Drückt in den nächsten modalen Dialogen der Reihe nach die genannten Knöpfe.
        /// Liefert "Titel: Text" jedes beantworteten Dialogs; nach 20 s wird ein offener Dialog geschlossen.
        /// Ein neuer Aufruf beendet den vorigen.
        /// </summary>
        public static List<string> Antworte(params string[] knoepfe)
        {
            List<string> gesehen = new List<string>();
            int ticks = 0, stehtSeit = 0;
            Form zuletzt = null;
            if (antwortet != null) antwortet.Stop(); //keine Antwort aus einem früheren Test
            Timer timer = new Timer();
            antwortet = timer;
            // At 100 ms, five ticks are half a second and 200 ticks are 20 s, counted from this
            // call rather than from when a dialog appears.
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                ticks++;
                // Takes the last visible modal form in Application.OpenForms, which is the one
                // opened most recently.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // Counts consecutive ticks with the same dialog on top. Any change, including to
                // no dialog, starts the count again at 0.
                stehtSeit = dialog == zuletzt ? stehtSeit + 1 : 0;
                zuletzt = dialog;
                // erst drücken, wenn der Dialog eine halbe Sekunde steht: Monos Dateidialog
                // verklemmt sich, wenn er geschlossen wird, solange er noch Vorschaubilder lädt
                if (dialog != null && stehtSeit >= 5 && gesehen.Count < knoepfe.Length)
                {
                    // Buttons are answered strictly in the given order, matched on their exact
                    // text. A dialog without the expected button stays open until the time limit.
                    Button knopf = Alle(dialog).OfType<Button>().FirstOrDefault(b => b.Text == knoepfe[gesehen.Count]);
                    if (knopf != null)
                    {
                        // Only a dialog type with a private field msgbox_text contributes a text.
                        // For others, such as file dialogs, only the title is recorded.
                        FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        gesehen.Add(dialog.Text + ": " + (text == null ? "" : text.GetValue(dialog)));
                        knopf.PerformClick();
                    }
                }
                if (ticks > 200) //auch ein unerwarteter Dialog nach den Antworten hält keinen Test auf
                {
                    timer.Stop();
                    if (dialog != null) dialog.Close();
                }
            };
            timer.Start();
            // The list is returned empty and is filled later by the ticks. These run inside the
            // modal loop of the dialog that the next click opens, so Antworte must be called
            // before that click.
            return gesehen;
        }

        /// <summary>
        /// Depth-first walk over all nested controls, because a button may sit inside a panel
        /// rather than directly in the dialog.
        /// </summary>
        static IEnumerable<Control> Alle(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control u in Alle(k)) yield return u;
            }
        }

        /// <summary>
        /// Schreibt eine Bitmap in einen eigenen temporären Ordner: Grund, links oben ein Pixel in Farbe "ecke"
        /// </summary>
        public static string Bitmap(int breite, int hoehe, Color grund, Color ecke, string name = "bild.bmp")
        {
            // A random folder of its own lets each test keep the plain file name, such as
            // bild.png, without clashing with other files.
            string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ordner);
            string datei = Path.Combine(ordner, name);
            using (Bitmap bild = new Bitmap(breite, hoehe))
            {
                for (int x = 0; x < breite; x++)
                    for (int y = 0; y < hoehe; y++)
                        bild.SetPixel(x, y, x == 0 && y == 0 ? ecke : grund);
                // The format follows the extension only: ".png" gives PNG and anything else gives
                // BMP.
                bild.Save(datei, name.EndsWith(".png") ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Bmp);
            }
            return datei;
        }
    }
}
