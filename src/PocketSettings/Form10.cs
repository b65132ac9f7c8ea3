/*
 * Implements a Windows Forms pixel editor for small square bitmaps, keeping every pixel color in
 * the shared Globals.Field grid, indexed from 1 to Globals.Reso on both axes. Mouse handlers on
 * the Preview box write into that grid according to Globals.Workmode ("Punkt", "Linie" or
 * "Rechteck"). DrawField then repaints the enlarged view, where each cell is a
 * Globals.ToReso-pixel square, plus a one-pixel-per-cell thumbnail in BitmapBox. FormLoad, Open
 * and Import fill the grid from image files, Save writes it out as a BMP and may record it in
 * Globals.Path, File and Result, and Quit compares the grid with its source before closing. All
 * painting goes through CreateGraphics, which keeps nothing, so after a dialog or a resize the
 * view has to be rebuilt by Refresh followed by DrawField.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
namespace Texteditor
{
    /// <summary>
    /// Every handler reads and writes the static Globals members (Field, Reso, ToReso, Workmode,
    /// Raster, X1, Y1, Path, File, Result) rather than fields of this form, so the image and the
    /// editor state live outside the form instance.
    /// </summary>
    public class Form10 : Form
    {
        private System.Windows.Forms.MenuStrip MenuBar;
        private System.Windows.Forms.ToolStripMenuItem MenuDatei;
        private System.Windows.Forms.ToolStripMenuItem MenuNeu;
        private System.Windows.Forms.ToolStripMenuItem MenuSpeichern;
        private System.Windows.Forms.ToolStripMenuItem MenuBeenden;
        private System.Windows.Forms.ToolStripMenuItem MenuBearbeiten;
        private System.Windows.Forms.ToolStripMenuItem MenuFarbe;
        private System.Windows.Forms.ToolStripMenuItem MenuAnsicht;
        private System.Windows.Forms.ToolStripMenuItem MenuRaster;
        private System.Windows.Forms.ToolStrip ToolBar;
        private System.Windows.Forms.ToolStripButton ToolRaster;
        /// <summary>
        /// Its BackColor is the primary color used by every drawing operation, by the right-click
        /// color pick and by the swap; it starts black.
        /// </summary>
        private System.Windows.Forms.ToolStripButton ToolColorBox;
        /// <summary>
        /// Enlarged editing surface: its width and height are always set to Reso * ToReso + 2, and
        /// its mouse events drive all drawing.
        /// </summary>
        private System.Windows.Forms.PictureBox Preview;
        /// <summary>
        /// Shared by PickColor and Rahmen, so each opens with the color last chosen in either of
        /// them.
        /// </summary>
        private System.Windows.Forms.ColorDialog ColorDialog;
        private System.Windows.Forms.SaveFileDialog SaveDialog;
        private System.Windows.Forms.ToolStripMenuItem MenuNeu22;
        private System.Windows.Forms.ToolStripMenuItem MenuNeu32;
        private System.Windows.Forms.ToolStripButton ToolZoomIn;
        private System.Windows.Forms.ToolStripButton ToolZoomOut;
        private System.Windows.Forms.ToolStripMenuItem MenuZoom;
        private System.Windows.Forms.ToolStripMenuItem MenuZoomIn;
        private System.Windows.Forms.ToolStripMenuItem MenuZoomReset;
        private System.Windows.Forms.ToolStripMenuItem MenuZoomOut;
        private System.Windows.Forms.ToolStripButton ToolLinie;
        private System.Windows.Forms.ToolStripMenuItem MenuLinie;
        private System.Windows.Forms.ToolStripMenuItem MenuNeu16;
        private System.Windows.Forms.ToolStripMenuItem MenuNeu48;
        private System.Windows.Forms.ToolStripMenuItem MenuHilfe;
        private System.Windows.Forms.ToolStripMenuItem MenuUeber;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem MenuRahmen;
        private System.Windows.Forms.ToolStripMenuItem MenuOpen;
        /// <summary>
        /// Shared by Open and Import; Import replaces its Filter while it runs and sets it back to
        /// BMP only afterwards.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog OpenDialog;
        private System.Windows.Forms.ToolStripMenuItem MenuImport;
        private System.Windows.Forms.ToolStripButton ToolRechteck;
        private System.Windows.Forms.ToolStripMenuItem MenuRechteck;
        /// <summary>
        /// Its BackColor is the secondary color, starting white; no drawing code reads it, so it
        /// only takes effect after SwapColor moves it into ToolColorBox.
        /// </summary>
        private System.Windows.Forms.ToolStripButton ToolColorBox2;
        private System.Windows.Forms.ToolStripButton ToolSwapColor;
        private System.Windows.Forms.ToolStripMenuItem MenuSwapColor;
        private System.Windows.Forms.GroupBox GroupInfo;
        private System.Windows.Forms.Label InfoLabel1;
        /// <summary>
        /// Thumbnail at actual size, one screen pixel per grid cell; every resize sets it to Reso
        /// by Reso.
        /// </summary>
        private System.Windows.Forms.PictureBox BitmapBox;
        private System.Windows.Forms.Label InfoLabel2;
        private System.Windows.Forms.Label InfoLabel3;
        private System.Windows.Forms.Label InfoLabel4;
        /// <summary>
        /// InitializeComponent never assigns this container, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Assigned in UpdateLanguage and read only there.
        /// </summary>
        private ResourceManager RM;
        /// <summary>
        /// If InitializeComponent throws, initialized stays false and the finally block disposes
        /// the partly built form before the exception leaves the constructor.
        /// </summary>
        public Form10()
        {
            bool initialized = false;
            try {InitializeComponent(); initialized = true;}
            finally {if (!initialized) Dispose(true);}
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose(true) releases the component container; the base class then
            // releases the controls themselves.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, tool buttons, Preview and info group, and takes texts, images and
        /// layout from the form's resource file through ApplyResources. Several items share one
        /// handler: the four size entries use Neu, three zoom entries and two zoom buttons use
        /// Zoom, and three items use PickColor. Those handlers tell the caller apart by comparing
        /// sender with the fields. On Preview, MouseDown records the start cell, MouseUp
        /// (DrawPixel) finishes a drawing action, MouseMove paints while dragging, and MouseClick
        /// picks a color with the right button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form10));
            this.MenuBar = new System.Windows.Forms.MenuStrip();
            this.MenuDatei = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNeu = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNeu16 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNeu22 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNeu32 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNeu48 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuBeenden = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuBearbeiten = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFarbe = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSwapColor = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuLinie = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRechteck = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuRahmen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAnsicht = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRaster = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuZoomReset = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHilfe = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuUeber = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBar = new System.Windows.Forms.ToolStrip();
            this.ToolColorBox = new System.Windows.Forms.ToolStripButton();
            this.ToolSwapColor = new System.Windows.Forms.ToolStripButton();
            this.ToolColorBox2 = new System.Windows.Forms.ToolStripButton();
            this.ToolLinie = new System.Windows.Forms.ToolStripButton();
            this.ToolRechteck = new System.Windows.Forms.ToolStripButton();
            this.ToolRaster = new System.Windows.Forms.ToolStripButton();
            this.ToolZoomIn = new System.Windows.Forms.ToolStripButton();
            this.ToolZoomOut = new System.Windows.Forms.ToolStripButton();
            this.Preview = new System.Windows.Forms.PictureBox();
            this.ColorDialog = new System.Windows.Forms.ColorDialog();
            this.SaveDialog = new System.Windows.Forms.SaveFileDialog();
            this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.GroupInfo = new System.Windows.Forms.GroupBox();
            this.InfoLabel4 = new System.Windows.Forms.Label();
            this.InfoLabel3 = new System.Windows.Forms.Label();
            this.InfoLabel2 = new System.Windows.Forms.Label();
            this.BitmapBox = new System.Windows.Forms.PictureBox();
            this.InfoLabel1 = new System.Windows.Forms.Label();
            this.MenuBar.SuspendLayout();
            this.ToolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Preview)).BeginInit();
            this.GroupInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BitmapBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuBar
            // 
            this.MenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDatei,
            this.MenuBearbeiten,
            this.MenuAnsicht,
            this.MenuHilfe});
            resources.ApplyResources(this.MenuBar, "MenuBar");
            this.MenuBar.Name = "MenuBar";
            this.MenuBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // MenuDatei
            // 
            this.MenuDatei.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuNeu,
            this.MenuOpen,
            this.MenuImport,
            this.MenuSpeichern,
            this.MenuBeenden});
            this.MenuDatei.Name = "MenuDatei";
            resources.ApplyResources(this.MenuDatei, "MenuDatei");
            // 
            // MenuNeu
            // 
            this.MenuNeu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuNeu16,
            this.MenuNeu22,
            this.MenuNeu32,
            this.MenuNeu48});
            this.MenuNeu.Name = "MenuNeu";
            resources.ApplyResources(this.MenuNeu, "MenuNeu");
            // 
            // MenuNeu16
            // 
            this.MenuNeu16.Name = "MenuNeu16";
            resources.ApplyResources(this.MenuNeu16, "MenuNeu16");
            this.MenuNeu16.Click += new EventHandler(Neu);
            // 
            // MenuNeu22
            // 
            this.MenuNeu22.Name = "MenuNeu22";
            resources.ApplyResources(this.MenuNeu22, "MenuNeu22");
            this.MenuNeu22.Click += new EventHandler(Neu);
            // 
            // MenuNeu32
            // 
            this.MenuNeu32.Name = "MenuNeu32";
            resources.ApplyResources(this.MenuNeu32, "MenuNeu32");
            this.MenuNeu32.Click += new EventHandler(Neu);
            // 
            // MenuNeu48
            // 
            this.MenuNeu48.Name = "MenuNeu48";
            resources.ApplyResources(this.MenuNeu48, "MenuNeu48");
            this.MenuNeu48.Click += new EventHandler(Neu);
            // 
            // MenuOpen
            // 
            resources.ApplyResources(this.MenuOpen, "MenuOpen");
            this.MenuOpen.Name = "MenuOpen";
            this.MenuOpen.Click += new EventHandler(Open);
            // 
            // MenuImport
            // 
            this.MenuImport.Name = "MenuImport";
            resources.ApplyResources(this.MenuImport, "MenuImport");
            this.MenuImport.Click += new EventHandler(Import);
            // 
            // MenuSpeichern
            // 
            resources.ApplyResources(this.MenuSpeichern, "MenuSpeichern");
            this.MenuSpeichern.Name = "MenuSpeichern";
            this.MenuSpeichern.Click += new EventHandler(Save);
            // 
            // MenuBeenden
            // 
            this.MenuBeenden.Name = "MenuBeenden";
            resources.ApplyResources(this.MenuBeenden, "MenuBeenden");
            this.MenuBeenden.Click += new EventHandler(Quit);
            // 
            // MenuBearbeiten
            // 
            this.MenuBearbeiten.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFarbe,
            this.MenuSwapColor,
            this.MenuLinie,
            this.MenuRechteck,
            this.toolStripMenuItem1,
            this.MenuRahmen});
            this.MenuBearbeiten.Name = "MenuBearbeiten";
            resources.ApplyResources(this.MenuBearbeiten, "MenuBearbeiten");
            // 
            // MenuFarbe
            // 
            this.MenuFarbe.BackColor = System.Drawing.SystemColors.Control;
            this.MenuFarbe.Name = "MenuFarbe";
            resources.ApplyResources(this.MenuFarbe, "MenuFarbe");
            this.MenuFarbe.Click += new EventHandler(PickColor);
            // 
            // MenuSwapColor
            // 
            this.MenuSwapColor.Name = "MenuSwapColor";
            resources.ApplyResources(this.MenuSwapColor, "MenuSwapColor");
            this.MenuSwapColor.Click += new EventHandler(SwapColor);
            // 
            // MenuLinie
            // 
            resources.ApplyResources(this.MenuLinie, "MenuLinie");
            this.MenuLinie.Name = "MenuLinie";
            this.MenuLinie.Click += new EventHandler(LinieModus);
            // 
            // MenuRechteck
            // 
            resources.ApplyResources(this.MenuRechteck, "MenuRechteck");
            this.MenuRechteck.Name = "MenuRechteck";
            this.MenuRechteck.Click += new EventHandler(RechteckModus);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // MenuRahmen
            // 
            this.MenuRahmen.Name = "MenuRahmen";
            resources.ApplyResources(this.MenuRahmen, "MenuRahmen");
            this.MenuRahmen.Click += new EventHandler(Rahmen);
            // 
            // MenuAnsicht
            // 
            this.MenuAnsicht.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuRaster,
            this.MenuZoom});
            this.MenuAnsicht.Name = "MenuAnsicht";
            resources.ApplyResources(this.MenuAnsicht, "MenuAnsicht");
            // 
            // MenuRaster
            // 
            resources.ApplyResources(this.MenuRaster, "MenuRaster");
            this.MenuRaster.Name = "MenuRaster";
            this.MenuRaster.Click += new EventHandler(RasterAnAus);
            // 
            // MenuZoom
            // 
            this.MenuZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuZoomIn,
            this.MenuZoomReset,
            this.MenuZoomOut});
            this.MenuZoom.Name = "MenuZoom";
            resources.ApplyResources(this.MenuZoom, "MenuZoom");
            // 
            // MenuZoomIn
            // 
            resources.ApplyResources(this.MenuZoomIn, "MenuZoomIn");
            this.MenuZoomIn.Name = "MenuZoomIn";
            this.MenuZoomIn.Click += new EventHandler(Zoom);
            // 
            // MenuZoomReset
            // 
            this.MenuZoomReset.Name = "MenuZoomReset";
            resources.ApplyResources(this.MenuZoomReset, "MenuZoomReset");
            this.MenuZoomReset.Click += new EventHandler(Zoom);
            // 
            // MenuZoomOut
            // 
            resources.ApplyResources(this.MenuZoomOut, "MenuZoomOut");
            this.MenuZoomOut.Name = "MenuZoomOut";
            this.MenuZoomOut.Click += new EventHandler(Zoom);
            // 
            // MenuHilfe
            // 
            this.MenuHilfe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuUeber});
            this.MenuHilfe.Name = "MenuHilfe";
            resources.ApplyResources(this.MenuHilfe, "MenuHilfe");
            // 
            // MenuUeber
            // 
            this.MenuUeber.Name = "MenuUeber";
            resources.ApplyResources(this.MenuUeber, "MenuUeber");
            this.MenuUeber.Click += new EventHandler(HilfeProgramm);
            // 
            // ToolBar
            // 
            this.ToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolColorBox,
            this.ToolSwapColor,
            this.ToolColorBox2,
            this.ToolLinie,
            this.ToolRechteck,
            this.ToolRaster,
            this.ToolZoomIn,
            this.ToolZoomOut});
            resources.ApplyResources(this.ToolBar, "ToolBar");
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // ToolColorBox
            // 
            resources.ApplyResources(this.ToolColorBox, "ToolColorBox");
            this.ToolColorBox.BackColor = System.Drawing.Color.Black;
            this.ToolColorBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.ToolColorBox.Name = "ToolColorBox";
            this.ToolColorBox.Click += new EventHandler(PickColor);
            // 
            // ToolSwapColor
            // 
            this.ToolSwapColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.ToolSwapColor, "ToolSwapColor");
            this.ToolSwapColor.Name = "ToolSwapColor";
            this.ToolSwapColor.Click += new EventHandler(SwapColor);
            // 
            // ToolColorBox2
            // 
            resources.ApplyResources(this.ToolColorBox2, "ToolColorBox2");
            this.ToolColorBox2.BackColor = System.Drawing.Color.White;
            this.ToolColorBox2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.ToolColorBox2.Name = "ToolColorBox2";
            this.ToolColorBox2.Click += new EventHandler(PickColor);
            // 
            // ToolLinie
            // 
            this.ToolLinie.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ToolLinie, "ToolLinie");
            this.ToolLinie.Name = "ToolLinie";
            this.ToolLinie.Click += new EventHandler(LinieModus);
            // 
            // ToolRechteck
            // 
            this.ToolRechteck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ToolRechteck, "ToolRechteck");
            this.ToolRechteck.Name = "ToolRechteck";
            this.ToolRechteck.Click += new EventHandler(RechteckModus);
            // 
            // ToolRaster
            // 
            this.ToolRaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ToolRaster, "ToolRaster");
            this.ToolRaster.Name = "ToolRaster";
            this.ToolRaster.Click += new EventHandler(RasterAnAus);
            // 
            // ToolZoomIn
            // 
            this.ToolZoomIn.AutoToolTip = false;
            this.ToolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ToolZoomIn, "ToolZoomIn");
            this.ToolZoomIn.Name = "ToolZoomIn";
            this.ToolZoomIn.Click += new EventHandler(Zoom);
            // 
            // ToolZoomOut
            // 
            this.ToolZoomOut.AutoToolTip = false;
            this.ToolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.ToolZoomOut, "ToolZoomOut");
            this.ToolZoomOut.Name = "ToolZoomOut";
            this.ToolZoomOut.Click += new EventHandler(Zoom);
            // 
            // Preview
            // 
            this.Preview.BackColor = System.Drawing.Color.White;
            this.Preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Preview.Cursor = System.Windows.Forms.Cursors.Cross;
            resources.ApplyResources(this.Preview, "Preview");
            this.Preview.Name = "Preview";
            this.Preview.TabStop = false;
            this.Preview.MouseMove += new System.Windows.Forms.MouseEventHandler(PreviewMouseMove);
            this.Preview.MouseClick += new System.Windows.Forms.MouseEventHandler(PreviewMouseClick);
            this.Preview.MouseDown += new System.Windows.Forms.MouseEventHandler(PreviewMouseDown);
            this.Preview.MouseUp += new System.Windows.Forms.MouseEventHandler(DrawPixel);
            // 
            // SaveDialog
            // 
            resources.ApplyResources(this.SaveDialog, "SaveDialog");
            this.SaveDialog.InitialDirectory = "C:\\";
            // 
            // OpenDialog
            // 
            resources.ApplyResources(this.OpenDialog, "OpenDialog");
            this.OpenDialog.InitialDirectory = "C:\\";
            // 
            // GroupInfo
            // 
            resources.ApplyResources(this.GroupInfo, "GroupInfo");
            this.GroupInfo.Controls.Add(this.InfoLabel4);
            this.GroupInfo.Controls.Add(this.InfoLabel3);
            this.GroupInfo.Controls.Add(this.InfoLabel2);
            this.GroupInfo.Controls.Add(this.BitmapBox);
            this.GroupInfo.Controls.Add(this.InfoLabel1);
            this.GroupInfo.Name = "GroupInfo";
            this.GroupInfo.TabStop = false;
            // 
            // InfoLabel4
            // 
            resources.ApplyResources(this.InfoLabel4, "InfoLabel4");
            this.InfoLabel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InfoLabel4.Name = "InfoLabel4";
            // 
            // InfoLabel3
            // 
            resources.ApplyResources(this.InfoLabel3, "InfoLabel3");
            this.InfoLabel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InfoLabel3.Name = "InfoLabel3";
            // 
            // InfoLabel2
            // 
            resources.ApplyResources(this.InfoLabel2, "InfoLabel2");
            this.InfoLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InfoLabel2.Name = "InfoLabel2";
            // 
            // BitmapBox
            // 
            this.BitmapBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.BitmapBox, "BitmapBox");
            this.BitmapBox.Name = "BitmapBox";
            this.BitmapBox.TabStop = false;
            // 
            // InfoLabel1
            // 
            resources.ApplyResources(this.InfoLabel1, "InfoLabel1");
            this.InfoLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.InfoLabel1.Name = "InfoLabel1";
            // 
            // Form10
            // 
            resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.GroupInfo);
            this.Controls.Add(this.Preview);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.MenuBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MainMenuStrip = this.MenuBar;
            this.Name = "Form10";
            this.ShowIcon = false;
            this.Load += new EventHandler(FormLoad);
            this.MenuBar.ResumeLayout(false);
            this.MenuBar.PerformLayout();
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Preview)).EndInit();
            this.GroupInfo.ResumeLayout(false);
            this.GroupInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BitmapBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Reloads the visible texts of all menu items, tool buttons, info labels and the window
        /// title in the language langID. FormLoad calls it first and then overwrites the four info
        /// labels with fixed texts.
        /// </summary>
        void UpdateLanguage(string langID)
        {
            // Setting CurrentUICulture makes the ResourceManager pick the satellite resources for
            // that culture, falling back to the neutral resources where a string is missing; a
            // name CultureInfo does not recognise throws here.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(langID);
            // The base name must match the embedded resource of this form, including the
            // Texteditor namespace, or every GetString lookup fails.
            RM = new ResourceManager("Texteditor.Form10", Assembly.GetExecutingAssembly());
            MenuNeu16.Text = RM.GetString("MenuNeu16.Text");
            MenuNeu22.Text = RM.GetString("MenuNeu22.Text");
            MenuNeu32.Text = RM.GetString("MenuNeu32.Text");
            MenuNeu48.Text = RM.GetString("MenuNeu48.Text");
            MenuNeu.Text = RM.GetString("MenuNeu.Text");
            MenuOpen.Text = RM.GetString("MenuOpen.Text");
            MenuImport.Text = RM.GetString("MenuImport.Text");
            MenuSpeichern.Text = RM.GetString("MenuSpeichern.Text");
            MenuBeenden.Text = RM.GetString("MenuBeenden.Text");
            MenuDatei.Text = RM.GetString("MenuDatei.Text");
            MenuFarbe.Text = RM.GetString("MenuFarbe.Text");
            MenuSwapColor.Text = RM.GetString("MenuSwapColor.Text");
            MenuLinie.Text = RM.GetString("MenuLinie.Text");
            MenuRechteck.Text = RM.GetString("MenuRechteck.Text");
            MenuRahmen.Text = RM.GetString("MenuRahmen.Text");
            MenuBearbeiten.Text = RM.GetString("MenuBearbeiten.Text");
            MenuRaster.Text = RM.GetString("MenuRaster.Text");
            MenuZoomIn.Text = RM.GetString("MenuZoomIn.Text");
            MenuZoomReset.Text = RM.GetString("MenuZoomReset.Text");
            MenuZoomOut.Text = RM.GetString("MenuZoomOut.Text");
            MenuZoom.Text = RM.GetString("MenuZoom.Text");
            MenuAnsicht.Text = RM.GetString("MenuAnsicht.Text");
            MenuUeber.Text = RM.GetString("MenuUeber.Text");
            MenuHilfe.Text = RM.GetString("MenuHilfe.Text");
            MenuBar.Text = RM.GetString("MenuBar.Text");
            ToolColorBox.Text = RM.GetString("ToolColorBox.Text");
            ToolSwapColor.Text = RM.GetString("ToolSwapColor.Text");
            ToolColorBox2.Text = RM.GetString("ToolColorBox2.Text");
            ToolLinie.Text = RM.GetString("ToolLinie.Text");
            ToolRechteck.Text = RM.GetString("ToolRechteck.Text");
            ToolRaster.Text = RM.GetString("ToolRaster.Text");
            ToolZoomIn.Text = RM.GetString("ToolZoomIn.Text");
            ToolZoomOut.Text = RM.GetString("ToolZoomOut.Text");
            InfoLabel4.Text = RM.GetString("InfoLabel4.Text");
            InfoLabel3.Text = RM.GetString("InfoLabel3.Text");
            InfoLabel2.Text = RM.GetString("InfoLabel2.Text");
            InfoLabel1.Text = RM.GetString("InfoLabel1.Text");
            GroupInfo.Text = RM.GetString("GroupInfo.Text");
            Text = RM.GetString("$this.Text");
        }
        /// <summary>
        /// Beendet den Editor
        /// </summary>
        private void Quit(object sender, EventArgs e)
        {
            //Erstmal einige Felder
            int y; int x;
            Boolean unsave;
            int x2; int y2;
            Bitmap Test;
            // Set true at the first difference found; the loops still run to the end, but nothing
            // sets it back to false.
            unsave = false;
         
            //Wenn kein Bild geöffnet wurde
            if (Globals.Path == "") // Wenn keine Quelle/kein Bild geöffnet wurde
            { 
                // Überprüfen auf  weisse Pixel
                for (x = 1; x <= Globals.Reso; x++)
                {
                    // With no source file, the grid counts as unsaved when any cell from 1 to Reso
                    // is anything other than Color.White, the value Neu and FormLoad fill it with.
                    for (y = 1; y <= Globals.Reso; y++)
                    {
                        if (Globals.Field[x, y] != Color.White)
                        { unsave = true; }
                    }
                }
            }
            else //Wenn etwas geöffnet wurde
            {
                // Image.FromFile keeps the file locked until the image is disposed, so its pixels
                // are copied into an independent Bitmap first and the original is released at
                // once.
                Image Vorlage = Image.FromFile(Globals.Path, true);
                Test = new Bitmap(Vorlage);
                Vorlage.Dispose(); //gibt die Datei wieder frei
                // Only the width is compared, because every path that loads a file accepts square
                // images only; for example, a 22-cell grid against a 16-pixel file counts as
                // changed without any pixel check.
                if (Globals.Reso != Test.Width)
                { //Wenn die Auflösungen unterschiedlich sind
                    unsave = true;
                }
                else
                { //Wenn die Auflösungen identisch sind
                    for (x2 = 1; x2 <= Globals.Reso; x2++)
                    {
                        for (y2 = 1; y2 <= Globals.Reso; y2++)
                        {
                            // Grid cell (x2, y2) matches file pixel (x2-1, y2-1). ToArgb compares
                            // the raw 32-bit values, because Color equality also looks at whether
                            // a color is a named one, and colors from GetPixel never are.
                            if (Globals.Field[x2, y2].ToArgb() != Test.GetPixel(x2 - 1, y2 - 1).ToArgb())
                            { unsave = true; }
                        }
                    }
                }
            }
            if (unsave == true) // Wenn zu speichernde Daten vorhanden sind, wird eine Nachfrage ausgelöst ob gespeichert werden soll
            {
                DialogResult Ergebnis; //Ergebnis der Nachfrage
                // The third button, Cancel, is the default. Yes closes without saving. No runs
                // Save with MenuBeenden as sender, and the form stays open afterwards.
                Ergebnis = MessageBox.Show("Nicht gespeicherte Daten können verloren gehen.\n\nBeenden ohne Speichern?", "Hinweis", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                if (Ergebnis == DialogResult.Yes)
                {
                    // Wenn "Ja", dann beenden ohne Speichern
                    this.Close();
                }
                else if (Ergebnis == DialogResult.No)
                {
                    //Wenn "Nein", dann speichern
                    Save(MenuBeenden, e);
                }
                else if (Ergebnis == DialogResult.Cancel)
                {
                    //Wenn "Abbrechen",... nix am/im Programm verändert
                    Preview.Refresh();
                    // The message box may have covered the Preview, and CreateGraphics drawings
                    // are not repainted by Windows, so the field is redrawn by hand.
                    this.DrawField();
                }
            }
            else //Wenn keine zu speichernde Daten vorhanden sind dann normal beenden
            {
                // Also reached when the loaded file matches the grid pixel for pixel.
                this.Close();
            }
        }
        /// <summary>
        /// Schaltet das Raster an oder aus
        /// </summary>
        private void RasterAnAus(object sender, EventArgs e)
        {
            // Switching the grid off needs a full repaint, because the lines are drawn over the
            // cells and must be cleared away.
            if (Globals.Raster == true)
            {
                ToolRaster.CheckState = CheckState.Unchecked;
                Globals.Raster = false;
                // Clearing to white before DrawField is harmless; DrawField clears again before
                // filling every cell.
                Graphics slate = this.Preview.CreateGraphics();
                slate.Clear(Color.White);
                slate.Dispose();
                this.DrawField();
            }
            else
            {
                // Switching the grid on only draws the lines over what is already shown and does
                // not repaint the cells.
                ToolRaster.CheckState = CheckState.Checked;
                Globals.Raster = true;
                Graphics slate = this.Preview.CreateGraphics();
                int i;           
                // There are Reso-1 lines per direction at multiples of ToReso; for Reso 22 and
                // ToReso 12 they sit at 12, 24, … 252, between cells and not on the outer edge.
                for (i = 1; i <= Globals.Reso-1; i++)
                {
                    // Preview is square, so its Width as the end of the vertical lines and its
                    // Height as the end of the horizontal lines both reach the far edge.
                    slate.DrawLine(Pens.Black, Globals.ToReso * i, 0, Globals.ToReso * i, this.Preview.Width);
                    slate.DrawLine(Pens.Black, 0, Globals.ToReso * i, this.Preview.Height, Globals.ToReso * i);
                }
                slate.Dispose();
            }
        }
        /// <summary>
        /// Starts an empty image whose size depends on which of the four size entries sent the
        /// event. Any other sender leaves Globals.Reso as it was.
        /// </summary>
        private void Neu(object sender, EventArgs e)
        {
            //Einstellungsmenü für eine neue Bitmap
            if (sender == MenuNeu16) { Globals.Reso = 16;}
            else if (sender == MenuNeu22) { Globals.Reso = 22;}
            else if (sender == MenuNeu32) { Globals.Reso = 32;}
            else if (sender == MenuNeu48) { Globals.Reso = 48; }
            // Every new image starts at zoom 12, whatever zoom was set before.
            Globals.ToReso = 12;
            // The 2 extra pixels make room for the FixedSingle border; at 16 cells the Preview
            // becomes 12 * 16 + 2 = 194 pixels.
            this.Preview.Width = Globals.ToReso * Globals.Reso + 2;
            this.Preview.Height = Globals.ToReso * Globals.Reso + 2;
            // The form grows with the Preview by fixed margins so that the menu, tool bar and info
            // group fit; Zoom, Open and FormLoad use the same formulas.
            this.Width = Globals.ToReso * Globals.Reso + 23;
            this.Height = Globals.ToReso * Globals.Reso + 181;
            this.GroupInfo.Width = this.Preview.Width - 2;
            this.BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
            this.InfoLabel1.Text = "Bildgrösse: " + Globals.Reso + "x" + Globals.Reso;
            this.InfoLabel2.Text = "Speicherort: Nicht gespeichert";
            this.InfoLabel3.Text = "Als Icon: Nein";
            this.InfoLabel4.Text = "Quelle: Keine Quelle";
            //Setzt die Standartfarben, Raster und Workmode für die Bitmap
            this.ToolColorBox.BackColor = Color.Black;
            this.ToolColorBox2.BackColor = Color.White;
            Globals.Raster = true;
            Globals.Workmode = "Punkt";
            // Marks that no saved file has been chosen as an icon.
            Globals.Result = DialogResult.No;
            ToolLinie.CheckState = CheckState.Unchecked;
            ToolRechteck.CheckState = CheckState.Unchecked;
            
            //Überträgt alle Zahlendaten aus dem Feld in die Pixelflächen der PictureBox
            int x2;
            int y;
            for (x2 = 1; x2 <= Globals.Reso; x2++)
            {
                for (y = 1; y <= Globals.Reso; y++)
                {
                    Globals.Field[x2, y] = Color.White;
                }
            }
            // Globals.Raster was just set true, so this call takes its first branch: it turns the
            // grid off, unchecks ToolRaster, clears the Preview and draws the white field through
            // DrawField.
            RasterAnAus(sender, e);
        }
        /// <summary>
        /// An empty Globals.Path means a normal start with an empty 22-cell image. Otherwise the
        /// file in Globals.Path, set before the form was shown, is loaded into the grid.
        /// </summary>
        private void FormLoad(object sender, EventArgs e)
        {
            if (Globals.Path == "") // wenn keine Quelle gesetzt wurde (also normaler Start)
            {  //Stellt die Sprache ein
                // Only the normal start sets the language; when a file is passed in, the texts
                // from InitializeComponent stay.
                UpdateLanguage(Globals.selectedlangID);
                //Setzt die Auflösungen  
                Globals.Reso = 22;
                // The Preview and form keep their designer sizes here; only Neu, Zoom, Open and
                // the file branch below resize them.
                Globals.ToReso = 12;
                //ändert die Labels für den Infobereich
                this.InfoLabel1.Text = "Bildgrösse: " + Globals.Reso + "x" + Globals.Reso;
                this.InfoLabel2.Text = "Speicherort: Nicht gespeichert";
                this.InfoLabel3.Text = "Als Icon: Nein";
                this.InfoLabel4.Text = "Quelle: Keine Quelle";
                //Überträgt alle Zahlendaten aus dem Feld in die Pixelflächen der PictureBox
                int x;
                int y;
                for (x = 1; x <= Globals.Reso; x++)
                {
                    for (y = 1; y <= Globals.Reso; y++)
                    {
                        Globals.Field[x, y] = Color.White;
                    }
                }
                //Setzt ein paar Variablen
                Globals.Raster = true;
                Globals.Workmode = "Punkt";
                // Clearing Path and File makes Quit treat the image as having no source and check
                // only for non-white cells.
                Globals.Path = "";
                Globals.File = "";
                Globals.Result = DialogResult.No;
                // RasterAnAus ignores its sender. Because Raster is true, this leaves the grid
                // switched off and draws the white field.
                RasterAnAus(MenuNeu, e); //Startet den Editor und aktiviert das Raster
            }
            else
            { //etwas soll geöffnet werden
                // Constructing a Bitmap from a path keeps the file locked until Dispose is called.
                Bitmap Test = null;
                try
                {
                    //Lädt die Änderung von der Quelle in den Editor
                    Test = new Bitmap(Globals.Path); //Lädt eine Bitmap von der Quelle in den Test
                    // Any square image up to 48 pixels is accepted, so 20x20 loads as well as the
                    // four menu sizes, while 64x64 or 32x16 is rejected.
                    if (Test.Width == Test.Height && Test.Width <= 48)
                    {  //Wenn die geöffnete Bitmap quadratisch ist und nicht grösser als 48x48 dann wird...
                        //...die Bitmap in den Editor übertragen
                        Globals.Reso = Test.Width; //setzt Auflösung auf die Breite des Bildes
                        Globals.ToReso = 12;
                        this.Preview.Width = Globals.ToReso * Globals.Reso + 2;
                        this.Preview.Height = Globals.ToReso * Globals.Reso + 2;
                        this.Width = Globals.ToReso * Globals.Reso + 23;
                        this.Height = Globals.ToReso * Globals.Reso + 181;
                        this.GroupInfo.Width = this.Preview.Width - 2;
                        this.BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
                        int i;
                        int j;
                        for (i = 1; i <= Test.Width; i++)
                        {
                            for (j = 1; j <= Test.Height; j++)
                            {
                                // File pixel (i-1, j-1) goes into the 1-based cell (i, j).
                                Globals.Field[i, j] = Test.GetPixel(i - 1, j - 1);
                            }
                        }
                        this.InfoLabel1.Text = "Bildgrösse: " + Globals.Reso + "x" + Globals.Reso;
                        this.InfoLabel2.Text = "Speicherort: Nicht gespeichert";
                        this.InfoLabel3.Text = "Als Icon: Nein";
                        this.InfoLabel4.Text = "Quelle: " + Globals.Path;
                        Globals.Raster = true;
                        Globals.Workmode = "Punkt";
                        RasterAnAus(MenuNeu, e); //Startet den Editor und aktiviert das Raster
                    }
                    else
                    {//Wenn die geöffnete Bitmap insgesamt inkorrekt ist, wird der Benutzer informiert
                        MessageBox.Show("Das Format ist nicht quadratisch und/oder zu gross.\nBitte verwenden Sie nur Bitmaps in den Grössen\n16x16 (Klein), 22x22 (Standart), 32x32 (Gross) und 48x48 (Sehr Gross).", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Clearing the path makes Quit treat the empty grid as having no source.
                        Globals.Path = ""; //keine Quelle geladen
                    }
                    Test.Dispose(); //gibt die Datei wieder frei
                }
                catch (Exception ex)
                {//Wenn die geöffnete Bitmap nicht geladen werden kann, wird der Benutzer informiert
                    Globals.Path = ""; //keine Quelle geladen
                    System.Windows.Forms.DialogResult result;
                    result = MessageBox.Show("Fehler beim Öffnen\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                    // Retry opens the file dialog rather than reloading the same path, because the
                    // path has just been cleared.
                    if (result == DialogResult.Retry)
                    { Open(sender, e); }
                }
            }
        }
        /// <summary>
        /// Führt eine Zeichenaktion, aufgrund des Zeichenmodus, auf der PictureBox aus
        /// </summary>
        void DrawPixel(object sender, MouseEventArgs e)
        {
            // Runs on MouseUp with any button and completes the action of the current Workmode.
            // Each mouse position maps to a 1-based cell as e.X / ToReso + 1; with ToReso 12, e.X
            // = 30 gives 30 / 12 + 1 = 3. Any exception, such as an index outside the grid, is
            // caught and dropped, so the action has no effect.
            try
            {
                // In point mode the cell under the pointer at release is set and the whole field
                // is redrawn, which also restores grid lines covered during a drag.
                if (Globals.Workmode == "Punkt") //Menü- und Toolleistenauswahlpunkt
                {
                    //Zeichnet einen Punkt auf das Pixelfeld
                    Globals.Field[e.X / Globals.ToReso + 1, e.Y / Globals.ToReso + 1] = this.ToolColorBox.BackColor;
                    // A full redraw rebuilds both the Preview and the thumbnail from the grid.
                    this.DrawField();
                }
                else if (Globals.Workmode == "Linie") //Menü- und Toolleistenauswahlpunkt
                {
                    //Zeichnet eine Gerade aufgrund des Zeichenmodus "Linie"
                    if ((e.X / Globals.ToReso - Globals.X1) + 1 != 0)
                    {
                        // Reaching here means the end column differs from the start column
                        // Globals.X1 recorded by PreviewMouseDown; the same column is handled
                        // below as a vertical line.
                        decimal m = 0;
                        // Slope m = (endRow - Y1) / (endCol - X1). The cast applies to the
                        // numerator before the division, so m is a decimal fraction, not an
                        // integer quotient.
                        m = (decimal)(((e.Y / Globals.ToReso) - Globals.Y1) + 1) / ((e.X / Globals.ToReso) - Globals.X1 + 1);
                        // b is the row where the line meets column 0, so every cell on the line
                        // satisfies row = m * column + b.
                        decimal b = Globals.Y1 - m * Globals.X1;
                        int Pos = 0;
                        // The loop always runs from the smaller column to the larger one, so both
                        // drawing directions cover the same cells.
                        if (e.X / Globals.ToReso + 1 >= Globals.X1)
                        {
                            for (Pos = Globals.X1; Pos <= e.X / Globals.ToReso + 1; Pos++)
                            {
                                decimal Wert = m * Pos + b;
                                // Exactly one cell is set per column, and the row is m * Pos + b
                                // truncated toward zero. From (2,3) to (6,5): m = 0.5 and b = 2,
                                // giving rows 3, 3, 4, 4, 5 for columns 2 to 6.
                                Globals.Field[Pos, (int)Wert] = this.ToolColorBox.BackColor;
                            }
                        }
                        else
                        {
                            for (Pos = e.X / Globals.ToReso + 1; Pos <= Globals.X1; Pos++)
                            {
                                decimal Wert = m * Pos + b;
                                Globals.Field[Pos, (int)Wert] = this.ToolColorBox.BackColor;
                            }
                        }
                    }
                    else
                    {
                        // Vertical line: every row between the two points is set in column X1, in
                        // whichever order the pointer moved.
                        if (e.Y / Globals.ToReso + 1 >= Globals.Y1)
                        {
                            for (int j = Globals.Y1; j <= e.Y / Globals.ToReso + 1; j++)
                            {
                                Globals.Field[Globals.X1, j] = this.ToolColorBox.BackColor;
                            }
                        }
                        else
                        {
                            for (int j = e.Y / Globals.ToReso + 1; j <= Globals.Y1; j++)
                            {
                                Globals.Field[Globals.X1, j] = this.ToolColorBox.BackColor;
                            }
                        }
                    }
                    // Both branches end in a redraw, since they only change the grid.
                    this.DrawField();
                }
                else if (Globals.Workmode == "Rechteck") //Menü- und Toolleistenauswahlpunkt
                {
                    //Zeichnet ein Rechteckiges Gebilde auf das Pixelfeld
                    int Pos;
                    // Pos starts at the smaller of the two columns, so the top and bottom edges
                    // are filled from left to right.
                    if (e.X / Globals.ToReso + 1 >= Globals.X1)
                    {
                        Pos = Globals.X1;
                    }
                    else
                    {
                        Pos = e.X / Globals.ToReso + 1;
                    }
                    // Top and bottom edges: for each column between the corners, rows Y1 and the
                    // end row are set.
                    if (e.X / Globals.ToReso + 1 >= Globals.X1) //links nach rechts (oben links zu unten rechts)
                    {
                        for (; Pos <= e.X / Globals.ToReso + 1; Pos++)
                        {
                            Globals.Field[Pos, Globals.Y1] = this.ToolColorBox.BackColor;
                            Globals.Field[Pos, e.Y / Globals.ToReso + 1] = this.ToolColorBox.BackColor;
                        }
                    }
                    else //rechts nach links (etc.)
                    {
                        for (Pos = e.X / Globals.ToReso + 1; Pos <= Globals.X1; Pos++)
                        {
                            Globals.Field[Pos, Globals.Y1] = this.ToolColorBox.BackColor;
                            Globals.Field[Pos, e.Y / Globals.ToReso + 1] = this.ToolColorBox.BackColor;
                        }
                    }
                    // Left and right edges: for each row between the corners, columns X1 and the
                    // end column are set. From (2,2) to (5,4), rows 2 and 4 are set across columns
                    // 2 to 5, and columns 2 and 5 down rows 2 to 4.
                    if (e.Y / Globals.ToReso + 1 >= Globals.Y1) //links nach rechts (oben links zu unten rechts)
                    {
                        for (int k = Globals.Y1; k <= e.Y / Globals.ToReso + 1; k++)
                        {
                            Globals.Field[Globals.X1, k] = this.ToolColorBox.BackColor;
                            Globals.Field[e.X / Globals.ToReso + 1, k] = this.ToolColorBox.BackColor;
                        }
                    }
                    else //rechts nach links (etc.)
                    {
                        for (int k = e.Y / Globals.ToReso + 1; k <= Globals.Y1; k++)
                        {
                            Globals.Field[Globals.X1, k] = this.ToolColorBox.BackColor;
                            Globals.Field[e.X / Globals.ToReso + 1, k] = this.ToolColorBox.BackColor;
                        }
                    }
                    this.DrawField();
                } //Hier ist das Ende vom Zeichenmodus "Rechteck"
            }
            catch (Exception ex)
            {
                // The message is read but not shown; the action simply stops.
                String Melden = ex.Message;
                return;
            }
        }
        /// <summary>
        /// Clears the Preview and fills one ToReso-sized square per grid cell, paints the same
        /// color into one thumbnail pixel, and then draws the grid lines when Globals.Raster is
        /// set.
        /// </summary>
        private void DrawField()
        {
            Graphics paper;  //Erstmal einige Daten vom senderzeichner
            paper = this.Preview.CreateGraphics();
            SolidBrush sb = new SolidBrush(Color.Aqua);
            paper.Clear(Color.White);
            // The loop indices are 0-based screen positions and map to cell (i+1, j+1); with
            // ToReso 12, cell (3,2) is drawn at x 24, y 12.
            for (int i = 0; i < Globals.Reso; i++)
            {
                for (int j = 0; j < Globals.Reso; j++)
                {
                    // One brush is reused for every cell, with only its color changed.
                    sb.Color = Globals.Field[i + 1, j + 1];
                    paper.FillRectangle(sb, Globals.ToReso * i, Globals.ToReso * j, Globals.ToReso, Globals.ToReso);
                    // A new thumbnail Graphics is created and disposed for each cell, so a 48-cell
                    // grid creates 2304 of them per redraw.
                    Graphics miniatur = this.BitmapBox.CreateGraphics();
                    miniatur.FillRectangle(sb, i, j, 1, 1);
                    miniatur.Dispose();
                }
            }
            // The lines are drawn after the cells, so they lie on top of the cell colors.
            if (Globals.Raster == true)
            { //zeigt das Raster falls gefordert
                for (int i = 1; i <= Globals.Reso - 1; i++)
                {
                    paper.DrawLine(Pens.Black, Globals.ToReso * i, 0, Globals.ToReso * i, this.Preview.Width);
                    paper.DrawLine(Pens.Black, 0, Globals.ToReso * i, this.Preview.Height, Globals.ToReso * i);
                }
            }
            paper.Dispose();
        }
        /// <summary>
        /// Opens the shared color dialog. The primary color is changed by the first color button or
        /// the color menu entry, and the secondary color by the second color button. Cancelling
        /// leaves both unchanged.
        /// </summary>
        private void PickColor(object sender, EventArgs e)
        {
            if (ColorDialog.ShowDialog() == DialogResult.OK)
            {
                // The menu entry has no button of its own, so it is handled like the primary
                // button further down.
                if (sender == this.ToolColorBox)
                {
                    this.ToolColorBox.BackColor = this.ColorDialog.Color;

                }
                else if (sender == ToolColorBox2)
                {
                    this.ToolColorBox2.BackColor = this.ColorDialog.Color;
                }
                else if (sender == MenuFarbe)
                {
                    this.ToolColorBox.BackColor = this.ColorDialog.Color;
                }
            }
        }
        /// <summary>
        /// Asks for a file name, copies the grid into a new Reso by Reso bitmap and writes it in
        /// BMP format, whatever extension the name has. It then asks whether the file should be
        /// used as an icon.
        /// </summary>
        private void Save(object sender, EventArgs e)
        {
            Bitmap Vorlage = null;
            if (DialogResult.OK == SaveDialog.ShowDialog())
            {
                try
                {
                    // A new bitmap of this size defaults to 32 bits per pixel with alpha, so cell
                    // colors are kept unchanged before the BMP encoder writes them.
                    Vorlage = new Bitmap(Globals.Reso, Globals.Reso);
                    //Setzt die Pixelflächen der Picturebox auf das Ausgabebitmap
                    int i;
                    int j;
                    for (i = 1; i <= Globals.Reso; i++)
                    {
                        for (j = 1; j <= Globals.Reso; j++)
                        {
                            // Cell (i, j) becomes pixel (i-1, j-1), the inverse of the mapping
                            // used when loading.
                            Vorlage.SetPixel(i - 1, j - 1, Globals.Field[i, j]);
                        }
                    }
                    Vorlage.Save(SaveDialog.FileName, ImageFormat.Bmp);
                    this.InfoLabel2.Text = "Speicherort: " + SaveDialog.FileName;
                    //Setzt speichernungenspezifische Globals*-Variablen
                    Globals.Path = "";
                    Globals.File = "";
                    if (DialogResult.Yes == MessageBox.Show("Möchten Sie ihre gespeicherte Bitmap als Icon verwenden?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    { // der Benutzer wird gefragt, ob die Bitmap als Icon verwendet werden soll 
                        // Setting Path also makes Quit compare the grid against this saved file
                        // from now on.
                        Globals.Path = SaveDialog.FileName;
                        Globals.File = System.IO.Path.GetFileName(SaveDialog.FileName);
                        Globals.Result = DialogResult.Yes;
                        this.InfoLabel3.Text = "Als Icon: Ja";
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.DialogResult result;
                    result = MessageBox.Show("Fehler beim Speichern\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                    // Retry runs Save again from the start, file dialog included; each retry adds
                    // one level of recursion.
                    if (result == DialogResult.Retry)
                        Save(sender, e); // nochmal probieren
                }
            }
            // Redraws in every case, even after the dialog was cancelled, because the dialogs may
            // have covered the Preview.
            Preview.Refresh();
            this.DrawField();
        }
        /// <summary>
        /// Changes the cell size on screen in steps of 4 and resizes the Preview, form and info
        /// group to match. The grid itself is untouched.
        /// </summary>
        private void Zoom(object sender, EventArgs e)
        {
            if (sender == MenuZoomReset){Globals.ToReso = 12;}
            if (sender == MenuZoomIn || sender == ToolZoomIn) //Vergrössern der Anzeige
{ 
// The upper limit is 32: from 28 the step still applies, but from 32 it does not. Starting at 12,
// zooming in gives 16, 20, 24, 28, 32.
if (Globals.ToReso <= 28) // im Zoom eine Obere Grenze setzen, falls Zoom groß, um Schrift zu gewährleisten
{Globals.ToReso = Globals.ToReso + 4;}
}
            if (sender == MenuZoomOut || sender == ToolZoomOut) // Verkleinren der Anzeige
{ 
// With the values reached from 12 in steps of 4, the lower limit is 12: 16 goes to 12, and 12 is
// not at least 16, so it stays. Reset therefore returns to the smallest zoom.
if (Globals.ToReso >= 16) // unteren Bereich Zoom einschränken
{Globals.ToReso = Globals.ToReso - 4;}
}
            // At Reso 22 and ToReso 32 the Preview becomes 22 * 32 + 2 = 706 pixels square.
            this.Preview.Width = Globals.Reso * Globals.ToReso + 2;
            this.Preview.Height = Globals.Reso * Globals.ToReso + 2;
            this.Width = Globals.Reso * Globals.ToReso + 23;
            this.Height = Globals.Reso * Globals.ToReso + 181;
            this.GroupInfo.Width = this.Preview.Width - 2;
            this.BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
            this.Preview.Refresh();
            this.DrawField();
        }
        /// <summary>
        /// Switches line mode on or off. Only the tool buttons show the state; the menu entries are
        /// never checked.
        /// </summary>
        private void LinieModus(object sender, EventArgs e)
        {
            if (Globals.Workmode == "Linie") //Wird der "Linie"-Modus abgeschalten... 
            {
                Globals.Workmode = "Punkt"; //...wird in den Punkte- Modus geschalten.
                ToolLinie.CheckState = CheckState.Unchecked;
            }
            else  //aber ... im Linie Modus...
            {
                // Switching to lines unchecks the rectangle button, since only one Workmode can be
                // active.
                Globals.Workmode = "Linie"; //...wird dieser angesprochen
                ToolLinie.CheckState = CheckState.Checked;
                ToolRechteck.CheckState = CheckState.Unchecked;
            }
        }
        /// <summary>
        /// Records the start cell on mouse down for the two modes that need two points; DrawPixel
        /// reads it on mouse up as the other end.
        /// </summary>
        void PreviewMouseDown(object sender, MouseEventArgs e)
        {
            if (Globals.Workmode == "Linie" || Globals.Workmode == "Rechteck") // im Gebiet "Linie" / "Rechteck", sorgt die Funktion dafür, dass Anfangspunkte festgelegt werden
{
// Uses the same mapping as DrawPixel, so start and end cells line up; in point mode X1 and Y1 keep
// their old values.
Globals.X1 = e.X / Globals.ToReso + 1;
Globals.Y1 = e.Y / Globals.ToReso + 1;
}
        }
        /// <summary>
        /// Shows a fixed about box; nothing else changes.
        /// </summary>
        private void HilfeProgramm(object sender, EventArgs e)
        {
            MessageBox.Show("Bitmap Designer 1.1 Beta\nBelnetor Tools - Kml Koverter Tool\n\nvalbevan 2009", "Über Bitmap Designer 1.1 Beta", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Asks for a color and sets the outer ring of the grid to it. The drawing colors are not
        /// changed.
        /// </summary>
        private void Rahmen(object sender, EventArgs e)
        {
            if (DialogResult.OK == ColorDialog.ShowDialog())
            {
                int i;
                //Rahmen erstellung
                for (i = 1; i <= Globals.Reso; i++)
                {
                    // Each step sets one cell on each of the four edges, so the corners are set
                    // twice; for Reso 16 the ring is rows 1 and 16 and columns 1 and 16.
                    Globals.Field[i, 1] = ColorDialog.Color;
                    Globals.Field[i, Globals.Reso] = ColorDialog.Color;
                    Globals.Field[1, i] = ColorDialog.Color;
                    Globals.Field[Globals.Reso, i] = ColorDialog.Color;
                }
                Preview.Refresh();
                DrawField();
            }

        }
        /// <summary>
        /// Loads a user-chosen bitmap under the same size rules as the file branch of FormLoad and
        /// resets the zoom to 12. It does not change Globals.Path, so Quit keeps comparing against
        /// the previous source.
        /// </summary>
        private void Open(object sender, EventArgs e)
        {
            if (DialogResult.OK == OpenDialog.ShowDialog())
            {
                try
                {
                    //Lädt die Änderung von der Quelle in den Editor
                    Bitmap Test = new Bitmap(OpenDialog.FileName); //Lädt eine Bitmap von der Quelle in den Test
                    // Any square image up to 48 pixels is taken over cell for cell, and Reso
                    // follows its width.
                    if (Test.Width == Test.Height && Test.Width <= 48)
                    {  //Wenn die geöffnete Bitmap quadratisch ist und nicht grösser als 48x48 dann wird...
                        //...die Bitmap in den Editor übertragen
                        Globals.Reso = Test.Width; //setzt Auflösung auf die Breite des Bildes
                        Globals.ToReso = 12;
                        this.Preview.Width = Globals.ToReso * Globals.Reso + 2;
                        this.Preview.Height = Globals.ToReso * Globals.Reso + 2;
                        this.Width = Globals.ToReso * Globals.Reso + 23;
                        this.Height = Globals.ToReso * Globals.Reso + 181;
                        this.GroupInfo.Width = this.Preview.Width - 2;
                        this.BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
                        int i;
                        int j;
                        for (i = 1; i <= Test.Width; i++)
                        {
                            for (j = 1; j <= Test.Height; j++)
                            {
                                Globals.Field[i, j] = Test.GetPixel(i - 1, j - 1);
                            }
                        }
                        // Refresh first erases whatever was painted at the old size, then
                        // DrawField paints the new grid.
                        this.Preview.Refresh();
                        this.DrawField();
                        this.InfoLabel1.Text = "Bildgrösse: " + Globals.Reso + "x" + Globals.Reso;
                        this.InfoLabel2.Text = "Speicherort: Nicht gespeichert";
                        this.InfoLabel3.Text = "Als Icon: Nein";
                        // This label is the only place the opened file name is kept.
                        this.InfoLabel4.Text = "Quelle: " + OpenDialog.FileName;
                    }
                    else
                    {//Wenn die geöffnete Bitmap insgesamt inkorrekt ist, wird der Benutzer informiert

                        MessageBox.Show("Das Format ist nicht quadratisch und/oder zu groß.\nBitte verwenden Sie nur Bitmaps in den Grössen\n16x16 (Klein), 22x22 (Standart), 32x32 (Gross) und 48x48 (Sehr Gross).", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // Disposing releases the lock on the file so it can later be overwritten, for
                    // example by Save.
                    Test.Dispose(); //gibt die Datei wieder frei
                }
                catch (Exception ex)
                {//Wenn die geöffnete Bitmap nicht geladen werden kann, wird der Benutzer informiert
                    System.Windows.Forms.DialogResult result;
                    result = MessageBox.Show("Fehler beim öffnen\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                    // Retry shows the file dialog again.
                    if (result == DialogResult.Retry)
                        Open(sender, e);
                }
            }
        }
        /// <summary>
        /// Loads any supported image into the current grid. It keeps Reso and scales the picture to
        /// fit, unlike Open, which changes the grid size to match the file.
        /// </summary>
        private void Import(object sender, EventArgs e)
        {
            Bitmap ImportBild = null;
            // The filter allows more than BMP only during this call.
            OpenDialog.Filter = "Alle verwendbaren Bilddateien|*.bmp;*.jpg;*.gif;*.png;*.ico";
            if (DialogResult.OK == OpenDialog.ShowDialog())
            {
                try
                {
                    // lädt  die Bildinformation aus der Quelle der Datei ins OpenDialog -> aber kann nicht bearbeitet werden
                    Image Bild = Image.FromFile(OpenDialog.FileName);
                    // lädt das Bild ins Bitmapformat (Import) mit passender Auflösung nach Globals
                    ImportBild = new Bitmap(Bild, Globals.Reso, Globals.Reso);
                    // FromFile holds the file until disposed, and the scaled copy no longer needs
                    // it.
                    Bild.Dispose(); //gibt die Datei wieder frei
                    // OK, jetzt Geht den Pixelweise ins Feld (Field)
                    int i;
                    int j;
                    // The Bitmap(Image, width, height) constructor has already stretched the image
                    // to Reso by Reso, ignoring its proportions; a 64x32 picture on a 22-cell grid
                    // fills all 22 rows.
                    for (i = 1; i <= ImportBild.Width; i++)
                    {
                        for (j = 1; j <= ImportBild.Height; j++)
                        {
                            Globals.Field[i, j] = ImportBild.GetPixel(i - 1, j - 1);
                        }
                    }
                    //erneuert den Zeichenview
                    this.Preview.Refresh();
                    // lässt das Zeichnungsarray zeichnen
                    this.DrawField();
                    // Globals.Path stays unchanged, so Quit still compares against the earlier
                    // source.
                    this.InfoLabel4.Text = "Quelle: " + OpenDialog.FileName;
                }
                catch (Exception ex)
                {//Wenn die geöffnete Bitmap nicht geladen werden kann, wird der Benutzer informiert
                    System.Windows.Forms.DialogResult result;
                    result = MessageBox.Show("Fehler beim Importieren\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                    if (result == DialogResult.Retry)
                        Import(sender, e);
                }
            }
            // Reached after success, failure or cancel, so later Open calls again see only
            // bitmaps.
            OpenDialog.Filter = "Bitmaps *.bmp|*.bmp";
        }
        /// <summary>
        /// Mirror of LinieModus for rectangles: switching it on unchecks the line button, and
        /// switching it off returns to point mode.
        /// </summary>
        private void RechteckModus(object sender, EventArgs e)
        {
            if (Globals.Workmode == "Rechteck") //Wird der "Rechteck"-Modus abgeschalten... 
            {
                Globals.Workmode = "Punkt"; //...wird in den Punkte- Modus geschalten.
                ToolRechteck.CheckState = CheckState.Unchecked;
            }
            else  //aber ... im Rechteck Modus...
            {
                Globals.Workmode = "Rechteck"; //...wird dieser angesprochen
                ToolLinie.CheckState = CheckState.Unchecked;
                ToolRechteck.CheckState = CheckState.Checked;
            }
        }
        /// <summary>
        /// With the right button, copies the color of the cell under the pointer into the primary
        /// color. MouseUp also fires for that click, so in point mode DrawPixel then paints the
        /// same cell with the color it already has.
        /// </summary>
        private void PreviewMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // Uses the same pixel-to-cell mapping as the drawing handlers.
                this.ToolColorBox.BackColor = Globals.Field[e.X / Globals.ToReso + 1, e.Y / Globals.ToReso + 1];
            }
        }
        /// <summary>
        /// Swaps primary and secondary colors by way of two locals; pressing it twice restores
        /// both.
        /// </summary>
        private void SwapColor(object sender, EventArgs e)
        {
            Color ColorR; Color ColorL;
            ColorL = this.ToolColorBox.BackColor;
            ColorR = this.ToolColorBox2.BackColor;
            this.ToolColorBox.BackColor = ColorR;
            this.ToolColorBox2.BackColor = ColorL;
        }
        /// <summary>
        /// Paints freehand while the left button is held in point mode. It updates only the cell
        /// under the pointer, in the grid and on both displays, instead of redrawing the whole
        /// field.
        /// </summary>
        void PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (Globals.Workmode == "Punkt" && e.Button == MouseButtons.Left)
            {
                //sorgt dafür, dass Pixelvorschau/Pinsel im Editormodus "Punkt" funktioniert 
                try
                {
                    // The grid is written first, so the next DrawField shows the same color.
                    Globals.Field[e.X / Globals.ToReso + 1, e.Y / Globals.ToReso + 1] = this.ToolColorBox.BackColor;

                    int xField = e.X / Globals.ToReso + 1;
                    int yField = e.Y / Globals.ToReso + 1;
                    SolidBrush sb = new SolidBrush(this.ToolColorBox.BackColor);
                    // The 1-based cell is turned back into 0-based screen positions for drawing.
                    int j = yField - 1;
                    int i = xField - 1;
                    Graphics paper = this.Preview.CreateGraphics();
                    // The filled square covers the grid lines along the cell's top and left edges
                    // until the MouseUp redraw puts them back.
                    paper.FillRectangle(sb, Globals.ToReso * i, Globals.ToReso * j, Globals.ToReso, Globals.ToReso);
                    paper.Dispose();
                    Graphics miniatur = this.BitmapBox.CreateGraphics();
                    miniatur.FillRectangle(sb, i, j, 1, 1);
                    miniatur.Dispose();
                }
                catch (Exception ex)
                {
                    // Moves outside the grid raise an exception that is dropped here, so dragging
                    // past the edge paints nothing.
                    String Melden = ex.Message;
                    return;
                }
            }
        }
    }
}
