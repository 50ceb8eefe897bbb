/*
 * Holds the display settings shown in a property grid: canvas offset and zoom, optimizer choice
 * and default size, background brushes, axes and grid styling, and object display flags. The
 * constructor first reads every setting from a per-user registry key, writing the defaults there
 * if the key does not exist. Only then does it build the solid, gradient, hatch and texture
 * brushes, because LoadOption writes the backing fields directly and skips the setters that
 * rebuild brushes. After that, each background setter rebuilds just the brushes that depend on the
 * value it changed, so the public brush fields stay current for drawing code. SaveOption writes
 * the same value names that LoadOption reads, so the two must be changed together, name for name
 * and type for type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using GameWizard.SpriteUI.Optimizer;
namespace GameWizard.SpriteUI.Options
{
    public class OptionPatameters
    {
        int iconSize = 24;
        /// <summary>
        /// The constructor replaces this black brush with one in backgroundColor1, through
        /// CreateSolidBrush, before any caller can use it.
        /// </summary>
        public System.Drawing.SolidBrush solidBrush = new SolidBrush(Color.Black);
        int offsetX = 100;
        int offsetY = 100;
        float zoom = 1;
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value until LoadOption reads the stored
        /// name.
        /// </summary>
        eOptimezerMethod optimizer;
        int defaultWidth = 512;
        int defaultHeight = 512;
        bool enabledBackground = true;
        /// <summary>
        /// Offset of the texture brush, read and written through BrushPosX and BrushPosY. Writing
        /// this public field directly does not move the brush until CreateTextureBrush runs again.
        /// </summary>
        public System.Drawing.Point renderingPos = new Point(0, 0);
        eBrushesType brushType = eBrushesType.LinearGradient;
        Color backgroundColor1 = Color.FromArgb(255, 255, 255, 255);
        /// <summary>
        /// An empty path fails File.Exists, so CreateTextureBrush falls back to a blank 10x10
        /// bitmap.
        /// </summary>
        string texturePath = "";
        Color backgroundColor2 = Color.FromArgb(255, 0, 0, 0);
        /// <summary>
        /// These three brushes are null until the constructor's Create calls. After that the
        /// setters below replace them whenever a value they depend on changes.
        /// </summary>
        public System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush;
        public System.Drawing.Drawing2D.HatchBrush hatchBrush;
        public System.Drawing.TextureBrush textureBrush;
        System.Drawing.Drawing2D.HatchStyle hatchStyle = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
        System.Drawing.Drawing2D.LinearGradientMode linearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
        System.Drawing.Drawing2D.WrapMode textureWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;

        bool axesVisible = true;
        Color axesColor = Color.Black;
        System.Drawing.Drawing2D.DashStyle axesDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        bool majorGridVisible = true;
        int majorGridStep = 32;
        Color majorGridColor = Color.Gray;
        System.Drawing.Drawing2D.DashStyle majorDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        bool minorGridVisible = false;
        int minorGridStep = 8;
        Color minorGridColor = Color.LightGray;
        System.Drawing.Drawing2D.DashStyle minorDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

        bool bCenterVisible = true;

        /// <summary>
        /// Show selected module
        /// </summary>
        bool bShowSelection = false;

        /// <summary>
        /// Show all modules of the current frame
        /// </summary>
        bool bShowAllModules = true;

        /// <summary>
        /// Show links to all modules
        /// </summary>
        bool bShowAllModulesLink = false;

        /// <summary>
        /// Show links to all frames
        /// </summary>
        bool bShowAllFramesLink = false;

        /// <summary>
        /// return the size of paintable area.
        /// </summary>
        public Rectangle PaintableAreaSize = new Rectangle(0, 0, 1, 1);

        [Category("TreeSprite")]
        public int IconSize
        {
            set { iconSize = value; }
            get { return iconSize; }
        }

        [Category("Transforms")]
        public int OffsetX
        {
            set { offsetX = value; }
            get { return offsetX; }
        }

        [Category("Transforms")]
        public int OffsetY
        {
            set { offsetY = value; }
            get { return offsetY; }
        }

        [Category("Transforms")]
        public float Zoom
        {
            set { zoom = value; }
            get { return zoom; }
        }

        [Category("Optimizer")]
        public eOptimezerMethod OptimizerMethod
        {
            set { optimizer = value; }
            get { return optimizer; }
        }

        [Category("Optimizer")]
        public int DefaultWidth
        {
            set { defaultWidth = value; }
            get { return defaultWidth; }
        }

        [Category("Optimizer")]
        public int DefaultHeight
        {
            set { defaultHeight = value; }
            get { return defaultHeight; }
        }

        [Category("Background")]
        public bool EnabledBackground
        {
            set { enabledBackground = value; }
            get { return enabledBackground; }
        }

        #region Brushes

        [Category("Background")]
        public int BrushPosX
        {
            set
            {
                // Passing false keeps the loaded image as long as its Tag still matches
                // texturePath, so only the wrap mode and translation are applied again.
                renderingPos.X = value;
                CreateTextureBrush(false);
            }
            get { return renderingPos.X; }
        }

        [Category("Background")]
        public int BrushPosY
        {
            set
            {
                renderingPos.Y = value;
                CreateTextureBrush(false);
            }
            get { return renderingPos.Y; }
        }

        [Category("Background")]
        public System.Drawing.Drawing2D.HatchStyle HatchStyle
        {
            set
            {
                // A hatch brush cannot have its style changed after creation, so a new one is
                // built from the current style and both background colors.
                hatchStyle = value;
                CreateHatchBrush();
            }
            get { return hatchStyle; }
        }

        [Category("Background")]
        public System.Drawing.Drawing2D.LinearGradientMode LinearGradientMode
        {
            set
            {
                // The gradient depends on the mode, PaintableAreaSize and both colors, so the
                // whole brush is rebuilt.
                linearGradientMode = value;
                CreateLinearGradientBrush();
            }
            get { return linearGradientMode; }
        }

        [System.ComponentModel.Category("Background"), System.ComponentModel.Editor(typeof(System.Windows.Forms.Design.FileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string TexturePath
        {
            set
            {
                // Passing true reloads the file even when the path has not changed. A path that
                // does not exist or cannot be decoded leaves the blank placeholder image.
                texturePath = value;
                CreateTextureBrush(true);
            }
            get { return texturePath; }
        }

        [Category("Background")]
        public eBrushesType BrushType
        {
            set
            {
                // Only records which brush is chosen. No brush is rebuilt, because every brush is
                // kept up to date whatever the choice.
                brushType = value;
            }
            get { return brushType; }
        }

        [Category("Background")]
        public System.Drawing.Color BackgroundColor1
        {
            set
            {
                // Color1 is used by all three color-based brushes: the solid fill, the gradient
                // start and the hatch foreground.
                backgroundColor1 = value;
                CreateSolidBrush();
                CreateLinearGradientBrush();
                CreateHatchBrush();
            }
            get { return backgroundColor1; }
        }

        [Category("Background")]
        public System.Drawing.Color BackgroundColor2
        {
            set
            {
                // The solid brush uses only color1, so it is left as it is.
                backgroundColor2 = value;
                CreateLinearGradientBrush();
                CreateHatchBrush();
            }
            get { return backgroundColor2; }
        }

        [Category("Background")]
        public System.Drawing.Drawing2D.WrapMode TextureWrapMode
        {
            set
            {
                // CreateTextureBrush(false) reuses the image and applies the new wrap mode to the
                // existing brush.
                textureWrapMode = value;
                CreateTextureBrush(false);
            }
            get { return textureWrapMode; }
        }

        #endregion

        #region Axes Grid
        [Category("Axes"), System.ComponentModel.DefaultValue(true)]
        public bool AxesVisible
        {
            set { axesVisible = value; }
            get { return axesVisible; }
        }

        [Category("Axes")]
        public System.Drawing.Color AxesColor
        {
            set { axesColor = value; }
            get { return axesColor; }
        }

        [Category("Axes")]
        public System.Drawing.Drawing2D.DashStyle AxesDashStyle
        {
            set { axesDashStyle = value; }
            get { return axesDashStyle; }
        }

        [Category("MajorGrid"), System.ComponentModel.DefaultValue(true)]
        public bool MajorGridVisible
        {
            set { majorGridVisible = value; }
            get { return majorGridVisible; }
        }

        [Category("MajorGrid"), System.ComponentModel.DefaultValue(10)]
        public int MajorGridStep
        {
            set { majorGridStep = value; }
            get { return majorGridStep; }
        }

        [Category("MajorGrid")]
        public System.Drawing.Color MajorGridColor
        {
            set { majorGridColor = value; }
            get { return majorGridColor; }
        }

        [Category("MajorGrid")]
        public System.Drawing.Drawing2D.DashStyle MajorDashStyle
        {
            set { majorDashStyle = value; }
            get { return majorDashStyle; }
        }

        [Category("MinorGrid")]
        public bool MinorGridVisible
        {
            set { minorGridVisible = value; }
            get { return minorGridVisible; }
        }

        [Category("MinorGrid")]
        public int MinorGridStep
        {
            set { minorGridStep = value; }
            get { return minorGridStep; }
        }

        [Category("MinorGrid")]
        public System.Drawing.Color MinorGridColor
        {
            set { minorGridColor = value; }
            get { return minorGridColor; }
        }

        [Category("MinorGrid")]
        public System.Drawing.Drawing2D.DashStyle MinorDashStyle
        {
            set { minorDashStyle = value; }
            get { return minorDashStyle; }
        }

        #endregion

        #region Options
        [Category("Object Flags"), System.ComponentModel.DefaultValue(true)]
        public bool CenterVisible
        {
            set { bCenterVisible = value; }
            get { return bCenterVisible; }
        }

        [Category("Object Flags"), System.ComponentModel.DefaultValue(false)]
        public bool ShowSelection
        {
            set { bShowSelection = value; }
            get { return bShowSelection; }
        }

        [Category("Object Flags"), System.ComponentModel.DefaultValue(true)]
        public bool ShowAllModule
        {
            set { bShowAllModules = value; }
            get { return bShowAllModules; }
        }

        [Category("Object Flags"), System.ComponentModel.DefaultValue(false)]
        public bool ShowAllModulesLink
        {
            set { bShowAllModulesLink = value; }
            get { return bShowAllModulesLink; }
        }

        [Category("Object Flags"), System.ComponentModel.DefaultValue(false)]
        public bool ShowAllFramesLink
        {
            set { bShowAllFramesLink = value; }
            get { return bShowAllFramesLink; }
        }

        #endregion

        /// <summary>
        /// LoadOption must run first, because it fills the fields that the brush constructors read.
        /// For example, a stored BgColor1 becomes the solid brush color here, and the black default
        /// at the field is not used.
        /// </summary>
        public OptionPatameters()
        {
            LoadOption();

            CreateHatchBrush();
            CreateLinearGradientBrush();
            CreateSolidBrush();
            // No earlier step assigns textureBrush, so at this point it is null and the texture
            // image is always loaded here.
            if ((textureBrush == null) || (textureBrush.Image.Tag != null))
            {
                CreateTextureBrush(true);
            }
        }

        void CreateSolidBrush()
        {
            solidBrush = new SolidBrush(backgroundColor1);
        }

        public void CreateLinearGradientBrush()
        {
            // The gradient is fitted to PaintableAreaSize, which starts as a 1x1 rectangle. Code
            // that changes that rectangle has to call this method again so the gradient stretches
            // over the new area.
            linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(PaintableAreaSize,
                backgroundColor1,
                backgroundColor2,
                LinearGradientMode);
        }

        public void CreateHatchBrush()
        {
            // HatchBrush takes the foreground color before the background, so the lines are drawn
            // in color1 over a color2 fill.
            hatchBrush = new System.Drawing.Drawing2D.HatchBrush(HatchStyle, backgroundColor1, backgroundColor2);
        }

        /// <summary>
        /// Builds a new brush only when asked to, when none exists yet, or when the image's Tag no
        /// longer equals texturePath. In every case it then applies the wrap mode and translation.
        /// For example, with "a.png" loaded (Tag "a.png"), a later call with false and the same
        /// path keeps the image.
        /// </summary>
        public void CreateTextureBrush(bool createImage)
        {
            //check if a new image has to be created
            if (createImage || textureBrush == null || ((textureBrush.Image.Tag as string) != this.texturePath))
            {
                // Placeholder used when the path is missing or the file fails to load. Its Tag of
                // "" equals an empty texturePath, so later calls with false do not build it again.
                Image img = new Bitmap(10, 10);
                img.Tag = "";

                if (System.IO.File.Exists(texturePath))
                {
                    try
                    {
                        img = Image.FromFile(texturePath);
                        // The Tag records which file the image came from, and the reload check
                        // above compares against it.
                        img.Tag = texturePath;
                    }
                    catch (Exception )
                    {
                        // After the message the placeholder is still used, so the brush is valid
                        // but blank.
                        System.Windows.Forms.MessageBox.Show("The image selected is not a valid image for background brush!\n Please choose another image.");
                    }
                }

                textureBrush = new System.Drawing.TextureBrush(img);
            }

            textureBrush.WrapMode = textureWrapMode;
            // The transform is reset before translating so that offsets do not add up. Setting
            // BrushPosX to 5 and then to 7 gives a shift of 7, not 12.
            textureBrush.ResetTransform();
            textureBrush.TranslateTransform(renderingPos.X, renderingPos.Y);
        }


        public void LoadOption()
        {
            // Opens HKEY_CURRENT_USER under SpriteUI.RegistryKeyPath plus "\Options". Each read
            // passes the current field as its default, so a value missing from the key keeps its
            // initializer.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SpriteUI.RegistryKeyPath + "\\Options", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (key == null)
            {
                // On first run there is no key. The defaults are written out, and the fields keep
                // their initial values.
                SaveOption();
                return;
            }

            // Integers are written as DWORD values, so they come back as boxed int and can be cast
            // directly.
            iconSize = (int)key.GetValue("IconSize", iconSize);

            // Enums are stored by member name. The name is turned back into a value by reading the
            // static field of that name on the enum type, so the stored text must match a member
            // name exactly.
            optimizer = (eOptimezerMethod)typeof(eOptimezerMethod).GetField((String)key.GetValue("OptimezerMethod", optimizer.ToString())).GetValue(null);
            defaultWidth = (int)key.GetValue("defaultWidth", defaultWidth);
            defaultHeight = (int)key.GetValue("defaultHeight", defaultHeight);


            offsetX = (int)key.GetValue("OffsetX", offsetX);
            offsetY = (int)key.GetValue("OffsetY", offsetY);
            // SaveOption writes the float as its text form. Both ToString and float.Parse use the
            // current culture, so the text round-trips only while the culture stays the same.
            zoom = float.Parse((String)key.GetValue("Zoom", zoom.ToString()));

            // The registry name "ClearBackground" holds the EnabledBackground flag. SaveOption
            // writes it under the same name.
            enabledBackground = bool.Parse((String)key.GetValue("ClearBackground", enabledBackground.ToString()));
            // Colors are stored as 32-bit ARGB integers and rebuilt with FromArgb. A named color
            // such as Color.Black comes back as plain ARGB values, not as the named color.
            backgroundColor1 = Color.FromArgb((int)key.GetValue("BgColor1", backgroundColor1.ToArgb()));
            backgroundColor2 = Color.FromArgb((int)key.GetValue("BgColor2", backgroundColor2.ToArgb()));
            this.renderingPos.X = (int)key.GetValue("BgBrushPosX", this.renderingPos.X);
            this.renderingPos.Y = (int)key.GetValue("BgBrushPosY", this.renderingPos.Y);
            this.brushType = (eBrushesType)typeof(eBrushesType).GetField((String)key.GetValue("BgBrushType", brushType.ToString())).GetValue(null);

            hatchStyle = (System.Drawing.Drawing2D.HatchStyle)typeof(System.Drawing.Drawing2D.HatchStyle).GetField((String)key.GetValue("BgHatchStyle", hatchStyle.ToString())).GetValue(null);
            linearGradientMode = (System.Drawing.Drawing2D.LinearGradientMode)typeof(System.Drawing.Drawing2D.LinearGradientMode).GetField((String)key.GetValue("BgLinearGradientMode", linearGradientMode.ToString())).GetValue(null);
            this.texturePath = (String)key.GetValue("BgTexture", texturePath);
            textureWrapMode = (System.Drawing.Drawing2D.WrapMode)typeof(System.Drawing.Drawing2D.WrapMode).GetField((String)key.GetValue("BgTextureWrapMode", textureWrapMode.ToString())).GetValue(null);

            //Axes specific
            axesVisible = bool.Parse((String)key.GetValue("AxesVisible", axesVisible.ToString()));
            axesColor = Color.FromArgb((int)key.GetValue("AxesColor", axesColor.ToArgb()));
            axesDashStyle = (System.Drawing.Drawing2D.DashStyle)typeof(System.Drawing.Drawing2D.DashStyle).GetField((String)key.GetValue("AxesDashStyle", axesDashStyle.ToString())).GetValue(null);

            //MajorGrid Specific DashStyle
            majorGridVisible = bool.Parse((String)key.GetValue("MajorGridVisible", majorGridVisible.ToString()));
            majorGridStep = (int)key.GetValue("MajorGridStep", majorGridStep);
            majorGridColor = Color.FromArgb((int)key.GetValue("MajorGridColor", majorGridColor.ToArgb()));
            majorDashStyle = (System.Drawing.Drawing2D.DashStyle)typeof(System.Drawing.Drawing2D.DashStyle).GetField((String)key.GetValue("MajorDashStyle", majorDashStyle.ToString())).GetValue(null);

            //MinorGrid Specific DashStyle
            minorGridVisible = bool.Parse((String)key.GetValue("MinorGridVisible", minorGridVisible.ToString()));
            minorGridStep = (int)key.GetValue("MinorGridStep", minorGridStep);
            minorGridColor = Color.FromArgb((int)key.GetValue("MinorGridColor", minorGridColor.ToArgb()));
            minorDashStyle = (System.Drawing.Drawing2D.DashStyle)typeof(System.Drawing.Drawing2D.DashStyle).GetField((String)key.GetValue("MinorDashStyle", minorDashStyle.ToString())).GetValue(null);

            //General Option
            this.bCenterVisible = bool.Parse(key.GetValue("CenterVisible", bCenterVisible).ToString());
            this.bShowSelection = bool.Parse(key.GetValue("ShowSelection", bShowSelection).ToString());
            this.bShowAllModules = bool.Parse(key.GetValue("ShowAllModules", bShowAllModules).ToString());
            this.bShowAllModulesLink = bool.Parse(key.GetValue("ShowAllModulesLink", bShowAllModulesLink).ToString());
            this.bShowAllFramesLink = bool.Parse(key.GetValue("ShowAllFramesLink", bShowAllFramesLink).ToString());
            key.Close();
        }

        public void SaveOption()
        {
            // CreateSubKey opens the key if it exists and creates it if it does not. LoadOption
            // relies on this when it calls SaveOption for a missing key.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SpriteUI.RegistryKeyPath + "\\Options", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (key == null) return;

            key.SetValue("IconSize", iconSize);

            // Values that are not int, such as enums, bools and the float zoom, are stored by
            // SetValue as their ToString text. This is why LoadOption parses them from strings.
            key.SetValue("OptimezerMethod", optimizer.ToString());

            key.SetValue("defaultWidth", defaultWidth);
            key.SetValue("defaultHeight", defaultHeight);

            key.SetValue("OffsetX", offsetX);
            key.SetValue("OffsetY", offsetY);
            key.SetValue("Zoom", zoom);

            key.SetValue("ClearBackground", enabledBackground);
            key.SetValue("BgColor1", backgroundColor1.ToArgb());
            key.SetValue("BgColor2", backgroundColor2.ToArgb());
            key.SetValue("BgBrushPosX", this.renderingPos.X);
            key.SetValue("BgBrushPosY", this.renderingPos.Y);
            key.SetValue("BgBrushType", this.brushType);

            key.SetValue("BgHatchStyle", hatchStyle);
            key.SetValue("BgLinearGradientMode", linearGradientMode);
            // SetValue does not accept a null value, so a null path is stored as an empty string.
            if (texturePath == null)
                key.SetValue("BgTexture", "");
            else
                key.SetValue("BgTexture", this.texturePath);
            key.SetValue("BgTextureWrapMode", textureWrapMode);

            //Axes specific
            key.SetValue("AxesVisible", axesVisible);
            key.SetValue("AxesColor", axesColor.ToArgb());
            key.SetValue("AxesDashStyle", axesDashStyle);

            //MajorGrid Specific DashStyle
            key.SetValue("MajorGridVisible", majorGridVisible);
            key.SetValue("MajorGridStep", majorGridStep);
            key.SetValue("MajorGridColor", majorGridColor.ToArgb());
            key.SetValue("MajorDashStyle", majorDashStyle);

            //MinorGrid Specific DashStyle
            key.SetValue("MinorGridVisible", minorGridVisible);
            key.SetValue("MinorGridStep", minorGridStep);
            key.SetValue("MinorGridColor", minorGridColor.ToArgb());
            key.SetValue("MinorDashStyle", minorDashStyle);

            //General Option
            key.SetValue("CenterVisible", this.bCenterVisible);
            key.SetValue("ShowSelection", this.bShowSelection);
            key.SetValue("ShowAllModules", this.bShowAllModules);
            key.SetValue("ShowAllModulesLink", this.bShowAllModulesLink);
            key.SetValue("ShowAllFramesLink", this.bShowAllFramesLink);
            key.Close();
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The struct fields such as renderingPos and
        /// PaintableAreaSize are copied, but the clone shares the original's brush objects until
        /// one of its setters builds new ones.
        /// </summary>
        public OptionPatameters Clone()
        {
            return (OptionPatameters)this.MemberwiseClone();
        }
    }
}
