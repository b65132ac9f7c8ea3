using System.Drawing;
using System.Windows.Forms;
namespace Texteditor
{
    /// <summary>
    /// Gemeinsame Daten des Bitmap Designers
    /// </summary>
    public static class Globals
    {
        public static int Reso = 22;       //Bildgrösse in Pixeln (16, 22, 32 oder 48)
        public static int ToReso = 12;     //Bildschirmpixel je Bildpixel (Zoom)
        public static Color[,] Field = new Color[50, 50]; //das Bild, Index 1..Reso (bis 49 am Rand der Vorschau)
        public static bool Raster;
        public static string Workmode = "Punkt"; //"Punkt", "Linie" oder "Rechteck"
        public static int X1;              //Anfangspunkt von Linie / Rechteck
        public static int Y1;
        public static string Path = "";    //Bild, das beim Start geöffnet wird, bzw. als Icon gespeicherte Datei
        public static string File = "";
        public static DialogResult Result = DialogResult.No;
        public static string selectedlangID = "de";
    }
}
