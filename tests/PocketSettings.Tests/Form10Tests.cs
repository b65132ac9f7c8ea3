/*
 * Drives Form10 the way a user would, through the Bedienung helpers: Starte sets Globals.Path and
 * shows the form, Klicke clicks menu items by reflection, Maus turns a picture pixel into a mouse
 * event on the preview, and Antworte answers modal dialogs from a timer. The form keeps its
 * picture, size, zoom and mode in the static Globals, so tests read results from there or from
 * private controls. Antworte has to be armed before the click or start that opens a dialog,
 * because that call blocks until the dialog closes. xUnit creates a new instance for each test and
 * calls Dispose after it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static Texteditor.Tests.Bedienung;

namespace Texteditor.Tests
{
    /// <summary>
    /// Ein Test je Aufgabe des Bitmap Designers (../shared/JOBS.md), dann die Regeln, auf denen sie stehen
    /// </summary>
    public class Form10Tests : IDisposable
    {
        /// <summary>
        /// The form of the current test, kept so that Dispose can close it even when an assertion
        /// failed halfway through.
        /// </summary>
        Form10 form;

        /// <summary>
        /// Runs after every test. It disposes the form that is still open and empties Globals.Path,
        /// so no test leaves a file name behind in the shared state.
        /// </summary>
        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Dispose();
            Globals.Path = "";
        }

        /// <summary>
        /// Compares by ARGB value because Color equality also compares names. Color.Red and a pixel
        /// read back from a bitmap with the same value are not Equal, but they match here.
        /// </summary>
        static bool Gleich(Color a, Color b)
        {
            return a.ToArgb() == b.ToArgb();
        }

        /// <summary>
        /// Field is 1-based, so Weiss(1, 1) checks the top-left picture pixel.
        /// </summary>
        static bool Weiss(int x, int y)
        {
            return Gleich(Globals.Field[x, y], Color.White);
        }

        [Fact]
        public void Start_zeigt_deutsche_Texte_und_weisses_Bild_22x22()
        {
            // Without a path the form starts in German, with 22x22, nothing saved and no source.
            form = Starte();
            Assert.Equal("Bitmap Designer 1.1 Beta", form.Text);
            Assert.Equal("Datei", Feld<ToolStripMenuItem>(form, "MenuDatei").Text);
            Assert.Equal("Bildgrösse: 22x22", Feld<Label>(form, "InfoLabel1").Text);
            Assert.Equal("Speicherort: Nicht gespeichert", Feld<Label>(form, "InfoLabel2").Text);
            Assert.Equal("Als Icon: Nein", Feld<Label>(form, "InfoLabel3").Text);
            Assert.Equal("Quelle: Keine Quelle", Feld<Label>(form, "InfoLabel4").Text);
            Assert.Equal(22, Globals.Reso);
            Assert.True(Weiss(1, 1) && Weiss(22, 22));
        }

        [Fact]
        public void Start_mit_Pfad_laedt_die_Bitmap()
        {
            // A 16x16 yellow image with a red top-left pixel. Bitmap pixel (0, 0) must arrive at
            // Field[1, 1], and Reso must follow the file's size.
            string datei = Bitmap(16, 16, Color.Yellow, Color.Red);
            form = Starte(datei);
            Assert.Equal(16, Globals.Reso);
            Assert.True(Gleich(Color.Red, Globals.Field[1, 1]));
            Assert.True(Gleich(Color.Yellow, Globals.Field[16, 16]));
            Assert.Equal("Quelle: " + datei, Feld<Label>(form, "InfoLabel4").Text);
        }

        [Fact]
        public void Start_mit_kaputter_Datei_meldet_den_Fehler()
        {
            // Globals.Field is static and still holds the last test's picture until a start fills
            // it. This throwaway start sets up the white 22x22 field that the failed load below
            // must leave alone.
            Starte().Dispose(); //weisses 22x22-Feld wie nach einem normalen Start
            string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bmp");
            File.WriteAllText(datei, "keine Bitmap");
            // Armed before Starte because the error dialog appears while the form is being shown.
            // "Cancel" answers the error message, and the entry reads "title: text", so "Fehler:
            // …" means a dialog titled Fehler.
            var gesehen = Antworte("Cancel");
            form = Starte(datei);
            Assert.StartsWith("Fehler: Fehler beim Öffnen", Assert.Single(gesehen));
            Klicke(form, "MenuBeenden"); //nichts geladen, nichts geändert: schliesst ohne Frage
            Assert.False(form.Visible);
            gesehen = Antworte("OK");
            // 64x64 is square, but it is still refused with a message containing "nicht
            // quadratisch".
            form = Starte(Bitmap(64, 64, Color.Blue, Color.Blue));
            Assert.Contains("nicht quadratisch", Assert.Single(gesehen));
            // 22 pixels at zoom 12 plus 23 gives 287, the width of the unchanged 22x22 window.
            Assert.Equal(22 * 12 + 23, form.Width); //Fenster bleibt, wie es war
            Klicke(form, "MenuBeenden");
            Assert.False(form.Visible);
        }

        [Fact]
        public void Neu_gibt_weisses_Bild_der_Groesse_und_setzt_alles_zurueck()
        {
            form = Starte();
            // Ends on 22, so the following steps change a picture of the starting size.
            foreach (int groesse in new[] { 16, 32, 22 })
            {
                Klicke(form, "MenuNeu" + groesse);
                Assert.Equal(groesse, Globals.Reso);
            }
            // A MouseUp alone paints a point. Together with line mode and a red left colour, it
            // gives Neu something to reset.
            Maus(form, "MouseUp", MouseButtons.Left, 1, 1);
            Klicke(form, "MenuLinie");
            Feld<ToolStripButton>(form, "ToolColorBox").BackColor = Color.Red;
            Klicke(form, "MenuNeu48");
            Assert.Equal(48, Globals.Reso);
            Assert.True(Weiss(1, 1) && Weiss(48, 48));
            // 48 × 12 + 23 = 599 for the window and 48 × 12 + 2 = 578 for the preview box.
            Assert.Equal(48 * 12 + 23, form.Width);
            Assert.Equal(48 * 12 + 2, Feld<PictureBox>(form, "Preview").Width);
            Assert.Equal(Color.Black, Feld<ToolStripButton>(form, "ToolColorBox").BackColor);
            Assert.Equal(Color.White, Feld<ToolStripButton>(form, "ToolColorBox2").BackColor);
            Assert.Equal("Punkt", Globals.Workmode);
            Assert.Equal("Bildgrösse: 48x48", Feld<Label>(form, "InfoLabel1").Text);
        }

        [Fact]
        public void Oeffnen_laedt_eine_quadratische_Bitmap_Pixel_fuer_Pixel()
        {
            form = Starte();
            string datei = Bitmap(32, 32, Color.Blue, Color.Lime);
            // The file name is placed in the dialog beforehand, so pressing "Open" in the dialog
            // accepts it.
            Feld<OpenFileDialog>(form, "OpenDialog").FileName = datei;
            Antworte("Open");
            Klicke(form, "MenuOpen");
            Assert.Equal(32, Globals.Reso);
            Assert.True(Gleich(Color.Lime, Globals.Field[1, 1]));
            Assert.True(Gleich(Color.Blue, Globals.Field[32, 32]));
            Assert.Equal("Quelle: " + datei, Feld<Label>(form, "InfoLabel4").Text);
        }

        [Fact]
        public void Oeffnen_weist_falsche_Formate_und_unlesbare_Dateien_ab()
        {
            form = Starte();
            OpenFileDialog dialog = Feld<OpenFileDialog>(form, "OpenDialog");
            // Two refused files: 20x16 is not square, and 64x64 is square but has a size the form
            // rejects. Both must leave the 22x22 white field untouched.
            foreach (string datei in new[] { Bitmap(20, 16, Color.Blue, Color.Blue), Bitmap(64, 64, Color.Blue, Color.Blue) })
            {
                dialog.FileName = datei;
                var gesehen = Antworte("Open", "OK");
                Klicke(form, "MenuOpen");
                // Index 0 is the file dialog answered with "Open", and index 1 is the rejection
                // message.
                Assert.Contains("nicht quadratisch", gesehen[1]);
                Assert.True(Weiss(1, 1) && Weiss(16, 16));
                Assert.Equal(22, Globals.Reso); //Auflösung und Fenster bleiben beim abgewiesenen Bild
                Assert.Equal(22 * 12 + 23, form.Width);
            }
            string kaputt = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bmp");
            File.WriteAllText(kaputt, "keine Bitmap");
            dialog.FileName = kaputt;
            var fehler = Antworte("Open", "Cancel");
            Klicke(form, "MenuOpen");
            // StartsWith is case-sensitive, and the message after the menu starts with "Fehler
            // beim öffnen" in lower case, unlike the message on startup.
            Assert.StartsWith("Fehler: Fehler beim öffnen", fehler[1]);
        }

        [Fact]
        public void Importieren_skaliert_jedes_Bild_auf_die_aktuelle_Groesse()
        {
            form = Starte();
            // A 64x64 PNG cannot be opened, but import scales it down to the current 22x22 field.
            string datei = Bitmap(64, 64, Color.Blue, Color.Blue, "bild.png");
            OpenFileDialog dialog = Feld<OpenFileDialog>(form, "OpenDialog");
            dialog.FileName = datei;
            Antworte("Open");
            Klicke(form, "MenuImport");
            Assert.Equal(22, Globals.Reso);
            Assert.True(Gleich(Color.Blue, Globals.Field[1, 1]) && Gleich(Color.Blue, Globals.Field[22, 22]));
            Assert.Equal("Quelle: " + datei, Feld<Label>(form, "InfoLabel4").Text);
            // Open and Import share this OpenDialog. After the import its Filter must be the
            // bitmap-only one.
            Assert.Equal("Bitmaps *.bmp|*.bmp", dialog.Filter);
        }

        [Fact]
        public void Speichern_schreibt_die_Bitmap_und_setzt_das_Icon()
        {
            form = Starte();
            // Field (3, 4) becomes black. In the saved 0-based file that is pixel (2, 3), while
            // (3, 3) next to it stays white.
            Maus(form, "MouseUp", MouseButtons.Left, 3, 4);
            string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bmp");
            Feld<SaveFileDialog>(form, "SaveDialog").FileName = datei;
            // "Save" confirms the file dialog, and "Yes" answers the following question. The test
            // expects that answer in Globals.Result and the label "Als Icon: Ja".
            Antworte("Save", "Yes");
            Klicke(form, "MenuSpeichern");
            using (Bitmap bild = new Bitmap(datei))
            {
                Assert.Equal(22, bild.Width);
                Assert.True(Gleich(Color.Black, bild.GetPixel(2, 3)));
                Assert.True(Gleich(Color.White, bild.GetPixel(3, 3)));
            }
            Assert.Equal(datei, Globals.Path);
            Assert.Equal(Path.GetFileName(datei), Globals.File);
            Assert.Equal(DialogResult.Yes, Globals.Result);
            Assert.Equal("Als Icon: Ja", Feld<Label>(form, "InfoLabel3").Text);
        }

        [Fact]
        public void Beenden_schliesst_ein_unveraendertes_Bild()
        {
            form = Starte();
            Klicke(form, "MenuBeenden");
            Assert.False(form.Visible);
        }

        [Fact]
        public void Beenden_fragt_bei_Aenderungen_Abbrechen_bleibt_Ja_schliesst()
        {
            form = Starte();
            // One painted point makes the picture differ from its start, so Beenden must ask.
            // Cancel keeps the form open, and a second attempt answered with Yes closes it.
            Maus(form, "MouseUp", MouseButtons.Left, 5, 5);
            var gesehen = Antworte("Cancel");
            Klicke(form, "MenuBeenden");
            Assert.Single(gesehen);
            Assert.True(form.Visible);
            Antworte("Yes");
            Klicke(form, "MenuBeenden");
            Assert.False(form.Visible);
        }

        [Fact]
        public void Beenden_vergleicht_mit_der_Icon_Datei()
        {
            form = Starte();
            Maus(form, "MouseUp", MouseButtons.Left, 5, 5);
            Feld<SaveFileDialog>(form, "SaveDialog").FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bmp");
            Antworte("Save", "Yes");
            Klicke(form, "MenuSpeichern");
            // The new Antworte also stops the timer from the save above. The empty list shows that
            // Beenden asked nothing, because the picture matches the file just saved.
            var gesehen = Antworte("Cancel");
            Klicke(form, "MenuBeenden");
            Assert.Empty(gesehen); //gerade gespeichert: nichts zu fragen
            Assert.False(form.Visible);
        }

        [Fact]
        public void Farbe_waehlen_setzt_linke_und_rechte_Farbe()
        {
            form = Starte();
            ColorDialog dialog = Feld<ColorDialog>(form, "ColorDialog");
            // The colour is preset in the shared ColorDialog, and "OK" accepts it. The menu and
            // the left box set the left colour, and the right box sets the right colour.
            dialog.Color = Color.Red;
            Antworte("OK");
            Klicke(form, "MenuFarbe");
            Assert.True(Gleich(Color.Red, Feld<ToolStripButton>(form, "ToolColorBox").BackColor));
            dialog.Color = Color.Blue;
            Antworte("OK");
            Klicke(form, "ToolColorBox2");
            Assert.True(Gleich(Color.Blue, Feld<ToolStripButton>(form, "ToolColorBox2").BackColor));
            dialog.Color = Color.Green;
            Antworte("OK");
            Klicke(form, "ToolColorBox");
            Assert.True(Gleich(Color.Green, Feld<ToolStripButton>(form, "ToolColorBox").BackColor));
        }

        [Fact]
        public void Farben_tauschen()
        {
            form = Starte();
            // Black and white change places, and a second swap by menu restores black on the left.
            Klicke(form, "ToolSwapColor");
            Assert.Equal(Color.White, Feld<ToolStripButton>(form, "ToolColorBox").BackColor);
            Assert.Equal(Color.Black, Feld<ToolStripButton>(form, "ToolColorBox2").BackColor);
            Klicke(form, "MenuSwapColor");
            Assert.Equal(Color.Black, Feld<ToolStripButton>(form, "ToolColorBox").BackColor);
        }

        [Fact]
        public void Punkte_zeichnen_mit_Klick_und_Ziehen()
        {
            form = Starte();
            // Down and up on the same pixel count as a click and paint it in the left colour.
            Maus(form, "MouseDown", MouseButtons.Left, 6, 7);
            Maus(form, "MouseUp", MouseButtons.Left, 6, 7); //Klick
            Assert.True(Gleich(Color.Black, Globals.Field[6, 7]));
            // Moving with the left button held paints the pixel under the cursor. Without a button
            // nothing is painted.
            Maus(form, "MouseMove", MouseButtons.Left, 10, 3); //Ziehen
            Assert.True(Gleich(Color.Black, Globals.Field[10, 3]));
            Maus(form, "MouseMove", MouseButtons.None, 12, 3); //ohne Taste wird nicht gezeichnet
            Assert.True(Weiss(12, 3) && Weiss(4, 4));
        }

        [Fact]
        public void Linie_zieht_eine_gerade_Linie()
        {
            form = Starte();
            Klicke(form, "ToolLinie");
            Assert.Equal("Linie", Globals.Workmode);
            // A drag from (2,2) to (8,5) covers dx = 6 and dy = 3, so y rises by one every two
            // steps: x = 2, 4, 6, 8 give y = 2, 3, 4, 5. The far corners (2,5) and (8,2) stay
            // white.
            Ziehe(form, 2, 2, 8, 5);
            foreach (int x in new[] { 2, 4, 6, 8 })
                Assert.True(Gleich(Color.Black, Globals.Field[x, 2 + (x - 2) / 2]));
            Assert.True(Weiss(2, 5) && Weiss(8, 2));
        }

        [Fact]
        public void Linie_in_beide_Richtungen_und_senkrecht()
        {
            form = Starte();
            Klicke(form, "MenuLinie");
            // The line runs from bottom right to top left. Then two vertical lines run in opposite
            // directions, each ending exactly at its end point: (15,13) and (18,2) stay white.
            Ziehe(form, 10, 10, 2, 2); //von rechts unten nach links oben
            for (int i = 2; i <= 10; i++)
                Assert.True(Gleich(Color.Black, Globals.Field[i, i]));
            Ziehe(form, 15, 12, 15, 3); //senkrecht nach oben
            Ziehe(form, 18, 3, 18, 12); //senkrecht nach unten
            for (int y = 3; y <= 12; y++)
                Assert.True(Gleich(Color.Black, Globals.Field[15, y]) && Gleich(Color.Black, Globals.Field[18, y]));
            Assert.True(Weiss(15, 13) && Weiss(18, 2));
        }

        [Fact]
        public void Rechteck_zeichnet_den_Umriss_in_beide_Richtungen()
        {
            form = Starte();
            Klicke(form, "ToolRechteck");
            Assert.Equal("Rechteck", Globals.Workmode);
            Ziehe(form, 2, 2, 6, 5);
            Ziehe(form, 20, 20, 12, 14); //von rechts unten nach links oben
            // Rectangle(2, 2, 4, 3) has Right 6 and Bottom 5, and Rectangle(12, 14, 8, 6) reaches
            // 20 and 20. With the inclusive loops these are exactly the dragged corners, and the
            // pixel inside must stay white, so only the outline is drawn.
            foreach (var r in new[] { new Rectangle(2, 2, 4, 3), new Rectangle(12, 14, 8, 6) })
            {
                for (int x = r.Left; x <= r.Right; x++)
                    Assert.True(Gleich(Color.Black, Globals.Field[x, r.Top]) && Gleich(Color.Black, Globals.Field[x, r.Bottom]));
                for (int y = r.Top; y <= r.Bottom; y++)
                    Assert.True(Gleich(Color.Black, Globals.Field[r.Left, y]) && Gleich(Color.Black, Globals.Field[r.Right, y]));
                Assert.True(Weiss(r.Left + 1, r.Top + 1));
            }
            // Choosing rectangle mode a second time switches back to point mode.
            Klicke(form, "MenuRechteck");
            Assert.Equal("Punkt", Globals.Workmode);
        }

        [Fact]
        public void Rechtsklick_nimmt_die_Farbe_auf()
        {
            form = Starte();
            // Written straight into the field. The right-button events must copy this colour into
            // the left colour box without painting.
            Globals.Field[3, 3] = Color.Green;
            Maus(form, "MouseDown", MouseButtons.Right, 3, 3);
            Maus(form, "MouseClick", MouseButtons.Right, 3, 3);
            Maus(form, "MouseUp", MouseButtons.Right, 3, 3);
            Assert.Equal(Color.Green, Feld<ToolStripButton>(form, "ToolColorBox").BackColor);
        }

        [Fact]
        public void Rahmen_faerbt_den_aeusseren_Ring()
        {
            form = Starte();
            Feld<ColorDialog>(form, "ColorDialog").Color = Color.Red;
            Antworte("OK");
            Klicke(form, "MenuRahmen");
            // Every index from 1 to Reso lies on one of the four edges. (2,2) and (21,21), just
            // inside, stay white.
            for (int i = 1; i <= 22; i++)
                Assert.True(Gleich(Color.Red, Globals.Field[i, 1]) && Gleich(Color.Red, Globals.Field[1, i])
                    && Gleich(Color.Red, Globals.Field[i, 22]) && Gleich(Color.Red, Globals.Field[22, i]));
            Assert.True(Weiss(2, 2) && Weiss(21, 21));
        }

        [Fact]
        public void Vorschau_zeigt_genau_die_Pixel_des_Bildes()
        {
            form = Starte();
            Feld<ColorDialog>(form, "ColorDialog").Color = Color.Red;
            Antworte("OK");
            Klicke(form, "MenuRahmen");
            // Field (5,5) becomes black. The 1:1 preview BitmapBox is 0-based, so that pixel
            // appears at (4,4), and the red frame appears at 0 and 21.
            Maus(form, "MouseMove", MouseButtons.Left, 5, 5); //ein Pinselstrich im Punkt-Modus
            Bitmap vorschau = Bildschirm(Feld<PictureBox>(form, "BitmapBox"));
            foreach (Point p in new[] { new Point(0, 0), new Point(10, 0), new Point(0, 10), new Point(21, 10), new Point(10, 21) })
                Assert.True(Gleich(Color.Red, vorschau.GetPixel(p.X, p.Y)), "Rahmen fehlt bei " + p);
            Assert.True(Gleich(Color.Black, vorschau.GetPixel(4, 4)));
            Assert.True(Gleich(Color.White, vorschau.GetPixel(5, 5)) && Gleich(Color.White, vorschau.GetPixel(10, 10)));
        }

        /// <summary>
        /// Copies what is actually on screen inside the control's bounds. This only works while the
        /// form is visible and uncovered on a real desktop.
        /// </summary>
        static Bitmap Bildschirm(Control c)
        {
            Bitmap bild = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(bild))
                g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
            return bild;
        }

        [Fact]
        public void Raster_an_und_aus()
        {
            form = Starte();
            // Raster lives in the static Globals and is not set by the start, so its current value
            // is read rather than assumed.
            bool vorher = Globals.Raster;
            Klicke(form, "ToolRaster");
            Assert.Equal(!vorher, Globals.Raster);
            Assert.Equal(Globals.Raster, Feld<ToolStripButton>(form, "ToolRaster").Checked);
            Klicke(form, "MenuRaster");
            Assert.Equal(vorher, Globals.Raster);
            Assert.Equal(Globals.Raster, Feld<ToolStripButton>(form, "ToolRaster").Checked);
        }

        [Fact]
        public void Zoom_in_Schritten_von_4_zwischen_12_und_32()
        {
            form = Starte();
            // Zoom 12 → 16 makes the preview 22 × 16 + 2 = 354 wide and the window 22 × 16 + 181 =
            // 533 high.
            Klicke(form, "ToolZoomIn");
            Assert.Equal(16, Globals.ToReso);
            Assert.Equal(22 * 16 + 2, Feld<PictureBox>(form, "Preview").Width);
            Assert.Equal(22 * 16 + 181, form.Height);
            // Six more steps reach 20, 24, 28 and 32, and the last two stay at 32, the upper
            // limit. Two steps down give 24.
            for (int i = 0; i < 6; i++) Klicke(form, "MenuZoomIn");
            Assert.Equal(32, Globals.ToReso);
            Klicke(form, "ToolZoomOut");
            Klicke(form, "MenuZoomOut");
            Assert.Equal(24, Globals.ToReso);
            Klicke(form, "MenuZoomReset");
            Assert.Equal(12, Globals.ToReso);
            // 12 is the lower limit, so zooming out there changes nothing.
            Klicke(form, "MenuZoomOut");
            Assert.Equal(12, Globals.ToReso);
            Assert.Equal(22 * 12 + 2, Feld<PictureBox>(form, "Preview").Width);
        }

        [Fact]
        public void Ueber_zeigt_die_Programmversion()
        {
            form = Starte();
            var gesehen = Antworte("OK");
            Klicke(form, "MenuUeber");
            // The title "Über Bitmap Designer 1.1 Beta" comes before the colon, and the text
            // begins with the program name and version.
            Assert.StartsWith("Über Bitmap Designer 1.1 Beta: Bitmap Designer 1.1 Beta", Assert.Single(gesehen));
        }
    }
}
