/*
 * Draws a skinned search field that stays collapsed until it is clicked, then shows an inner
 * borderless text box for typing a query. The mouse hooks from ExBase choose between two sets of
 * visual states using the shared state flag: Normal, Over and Down while the text box is shown,
 * and the second* states while it is hidden. A press inside the right-edge button region starts a
 * search through the SearchHandler wrapped around the text box and raises
 * SearchButtonClickedEvent. A press elsewhere expands the field, and losing focus collapses it
 * again. The constructor applies the default skin through SkinUpdate, which fills the images,
 * visual states and button bounds that painting and hit testing read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using AlriTia.Auxilliary;

using AlriTia.Windows;
using UIInfrastructure.Abstracts.Skin;
using UIInfrastructure.Strategies;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Extra;
using Diagnostic;
namespace AlriTia.Controls.Search
{
    /// <summary>
    /// Поисковое поле.
    /// </summary>
    [ToolboxItem(false)]
    public class ExSearchControl : ExBase, ISkinnable<ExSearchControl.IExSearchSkin>
    {
        /// <summary>
        /// Состояние невыделенной кнопки поиска на поле.
        /// </summary>
        private IExVisualState secondNormal;
        /// <summary>
        /// Состояние кнопки поиска при наведении на поле.
        /// </summary>
        private IExVisualState secondOver;
        /// <summary>
        /// Состояние нажатой кнопки поиска на поле.
        /// </summary>
        private IExVisualState secondDown;

        #region search controls
        /// <summary>
        /// Текстовое поле поиска.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// Состояние - выделен поиск или нет.
        /// </summary>
        bool state;
        #endregion

        #region button visuals

        #region active images
        /// <summary>
        /// Tahoma 8 font, used only by OnPaint to draw the "Search:" label; Dispose releases it.
        /// </summary>
        readonly Font font = new Font("Tahoma", 8);
        /// <summary>
        /// Формат строки.
        /// </summary>
        readonly StringFormat stringFormat = new StringFormat()
        {
            Trimming = StringTrimming.EllipsisCharacter 
        };

        /// <summary>
        /// Картинка кнопки при обычном состоянии.
        /// </summary>
        Image buttonImageNormal = new Bitmap(1, 1);
        /// <summary>
        /// Картинка кнопки при мышевквере
        /// </summary>
        Image buttonImageOver = new Bitmap(1, 1);
        /// <summary>
        /// Картинка кнопки при нажатии
        /// </summary>
        Image buttonImageDown = new Bitmap(1, 1);

        /// <summary>
        /// Картинка области выделения поиска слева при обычном состоянии
        /// </summary>
        Image searchLeftImageNormal = new Bitmap(1, 1);
        /// <summary>
        /// Картинка области выделения поиска слева при мышевквере
        /// </summary>
        Image searchLeftImageOver = new Bitmap(1, 1);
        /// <summary>
        /// Картинка области выделения поиска слева при нажатии
        /// </summary>
        Image searchLeftImageDown = new Bitmap(1, 1);

        /// <summary>
        /// Картинка области выделения поиска при обычном состоянии
        /// </summary>
        Image searchFillImageNormal = new Bitmap(1, 1);
        /// <summary>
        /// Картинка области выделения поиска при мышевквере
        /// </summary>
        Image searchFillImageOver = new Bitmap(1, 1);
        /// <summary>
        /// Картинка области выделения поиска при нажатии
        /// </summary>
        Image searchFillImageDown = new Bitmap(1, 1);
        #endregion

        /// <summary>
        /// Картинка кнопки при обычном состоянии.
        /// </summary>
        private Image ButtonImageNormal
        {
            // This property has only a setter, so SkinUpdate reads the buttonImageNormal field
            // directly when it builds secondNormal.
            set
            {
                // The old image is disposed before the new one is stored. Every image handed in
                // through SkinUpdate therefore belongs to this control from then on and is
                // released on the next SkinUpdate. The 1x1 starting bitmaps give the first
                // assignment a non-null image to dispose.
                buttonImageNormal.Dispose();
                buttonImageNormal = value;
            }
        }
        /// <summary>
        /// Картинка кнопки при мышевквере
        /// </summary>
        private Image ButtonImageOver
        {
            // The width of this image sets the width of the button hit area in OnSizeChanged and
            // SkinUpdate. It also draws the button in five of the six visual states; secondNormal
            // is the only one that uses the normal button image.
            get { return buttonImageOver; }
            set
            {
                buttonImageOver.Dispose();
                buttonImageOver = value;
            }
        }
        /// <summary>
        /// Картинка кнопки при нажатии
        /// </summary>
        private Image ButtonImageDown
        {
            // The pushed button image is not part of any visual state; OnPaint draws it over
            // buttonBounds only while buttonDown is true.
            get { return buttonImageDown; }
            set
            {
                buttonImageDown.Dispose();
                buttonImageDown = value;
            }
        }
        /// <summary>
        /// SkinUpdate passes this left-edge image and the five left and fill images after it to
        /// FactoryBackgrounds.StrechedImage together with a button image. Each of their setters
        /// disposes the image it replaces, the same as the button setters do.
        /// </summary>
        private Image SearchLeftImageNormal
        {
            get { return searchLeftImageNormal; }
            set
            {
                searchLeftImageNormal.Dispose();
                searchLeftImageNormal = value;
            }
        }
        private Image SearchLeftImageOver
        {
            get { return searchLeftImageOver; }
            set
            {
                searchLeftImageOver.Dispose();
                searchLeftImageOver = value;
            }
        }
        private Image SearchLeftImageDown
        {
            get { return searchLeftImageDown; }
            set
            {
                searchLeftImageDown.Dispose();
                searchLeftImageDown = value;
            }
        }
        private Image SearchFillImageNormal
        {
            get { return searchFillImageNormal; }
            set
            {
                searchFillImageNormal.Dispose();
                searchFillImageNormal = value;
            }
        }
        private Image SearchFillImageOver
        {
            get { return searchFillImageOver; }
            set
            {
                searchFillImageOver.Dispose();
                searchFillImageOver = value;
            }
        }
        private Image SearchFillImageDown
        {
            get { return searchFillImageDown; }
            set
            {
                searchFillImageDown.Dispose();
                searchFillImageDown = value;
            }
        }
        #endregion

        /// <summary>
        /// Текущая строка поиска.
        /// </summary>
        public string CurrentSearchString
        {
            // Reads the text box directly, so it returns whatever has been typed, even while the
            // box is hidden and before any search has run.
            get { return textBox1.Text; }
        }

        /// <summary>
        /// Регион кнопки поиска на CSearchControl.
        /// </summary>
        Region buttonRegion;
        /// <summary>
        /// Регион кнопки поиска на CSearchControl.
        /// </summary>
        Rectangle buttonBounds;

        /// <summary>
        /// The constructor sets this to true. When it is false, a click on the button only raises
        /// SearchButtonClickedEvent and starts no search through searchHandler.
        /// </summary>
        bool buttonExecutesSearch;
        /// <summary>
        /// Кнопка выполняет поиск?
        /// </summary>
        public bool ButtonExecutesSearch
        {
            get { return buttonExecutesSearch; }
            set { buttonExecutesSearch = value; }
        }
        /// <summary>
        /// Нажата кнопка.
        /// </summary>
        bool buttonDown;
        /// <summary>
        /// Wraps textBox1 and holds the text-changed setting and the SearchExecuteEvent
        /// subscriptions. It is created in the constructor only after InitializeComponent has
        /// created textBox1.
        /// </summary>
        SearchHandler searchHandler;
        /// <summary>
        /// Выполняет ли контрол поиск по мере ввода попавшегося в текстовое поле.
        /// </summary>
        public bool ExecuteOnTextChanged
        {
            get
            {
                // Forwards to searchHandler; this control keeps no copy of the setting.
                return searchHandler.ExecuteOnTextChanged;
            }
            set
            {
                searchHandler.ExecuteOnTextChanged = value;
            }
        }
        /// <summary>
        /// Отправляет сообщения о активации поиска с кнопки.
        /// </summary>
        public event EventHandler SearchButtonClickedEvent;
        /// <summary>
        /// Отправляет сообщение об успешном поиске.
        /// </summary>
        public event EventHandler<SearchHandler.SearchEventArgs>  SearchExecuteEvent
        {
            add
            {
                // Subscribers are stored on searchHandler, not on this control. This control only
                // starts searches through FireExecuteSearch, from the button, ClearField and the
                // two external methods.
                searchHandler.SearchExecuteEvent += value;
            }
            remove
            {
                searchHandler.SearchExecuteEvent -= value;
            }
        }
        private System.Windows.Forms.ToolTip toolTip1;//Показывает, что вы набрали, удобно когда не видно полностью.
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Инициализация.
        /// </summary>
        public ExSearchControl()
        {
            // The order matters here. InitializeComponent creates textBox1 and sets the 189x18
            // size. SkinUpdate then replaces the 1x1 placeholder images and recomputes
            // buttonBounds from the real button width. Only after that is searchHandler built
            // around the existing text box.
            InitializeComponent();
            SkinUpdate(ExSearchControl.ExSearchSkin.MagnifySkin);
            searchHandler = new SearchHandler(textBox1);
            // Dispose unhooks this same handler before it disposes the text box.
            textBox1.LostFocus += new System.EventHandler(this.textBox1_LostFocus);
            this.SizeChanged += new EventHandler(ExSearchControl_SizeChanged);
            // ButtonExecutesSearch and RegisterControl both start as true.
            ButtonExecutesSearch = true;
            RegisterControl = true;
        }

        /// <summary>
        /// Repaints on every resize; OnSizeChanged also invalidates after it rebuilds the button
        /// region.
        /// </summary>
        void ExSearchControl_SizeChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        /// <summary>
        /// Генерирует стобытие.
        /// </summary>
        private void FireButtonClicked()
        {
            // With no subscribers the event field is null, and invoking it would throw.
            if (this.SearchButtonClickedEvent != null)
                SearchButtonClickedEvent(this, EventArgs.Empty);
        }

        #region base
        /// <summary>
        /// Задает регион кнопки.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The old region is disposed before it is replaced. If this runs before any skin is
            // applied, the 1x1 placeholder gives a one-pixel-wide region, which SkinUpdate later
            // recomputes.
            if (buttonRegion != null)
                buttonRegion.Dispose();
            // The button sits at the right edge and is one pixel taller than the control. For
            // example, at 189x18 with a 20-pixel-wide over image it spans x 169 to 188, starting
            // at y 0, with a height of 19.
            this.buttonRegion = new Region(buttonBounds = new Rectangle(this.Width - this.ButtonImageOver.Width,
                                                         0, ButtonImageOver.Width, this.Height + 1));
            this.Invalidate();
        }

        /// <summary>
        /// Метод эвента прорисовки CSearchControl.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            // ClearType grid fitting applies to the DrawString label below.
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            try
            {
                // The pushed button image covers buttonBounds from the press in SetDown until
                // SetUp clears buttonDown.
                if (this.buttonDown)
                    e.Graphics.DrawImage(this.ButtonImageDown, buttonBounds);
                // The label is drawn only for non-empty text. Its rectangle starts at x 7, is 14
                // pixels high, and its width leaves room for the button. At width 189 with a
                // 20-pixel button, the width is 189 - 12 - 20 = 157 pixels, and longer text is cut
                // with an ellipsis by stringFormat.
                if (textBox1.Text != "")
                {
                    e.Graphics.DrawString("Search: '" + textBox1.Text + "'", font, Brushes.White,
                        new RectangleF(7, 2, this.Width - 12 - buttonBounds.Width, 14), stringFormat);
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while drawing goes to Errors.OnError instead of leaving the
                // paint handler.
                Errors.OnError(this, ex);
            }
            
            
        }
        #endregion

        /// <summary>
        /// Действия с контрола при потере фокуса.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_LostFocus(object sender, EventArgs e)
        {
            // state is cleared before SetNormal runs, because SetNormal picks its visual state
            // from that flag. In the other order, the expanded Normal state would be shown on a
            // collapsed field.
            state = false;
            this.textBox1.Visible = false;
            this.SetNormal(sender, e);
        }
        /// <summary>
        /// Обычный.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SetNormal(object sender, EventArgs e)
        {
            // When state is true the text box is expanded and the Normal state is used; when
            // false, the collapsed secondNormal is used.
            Current = state ? Normal : secondNormal;
            Invalidate();
        }
        /// <summary>
        /// Мучь накинулся!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SetOver(object sender, EventArgs e)
        {
            // Same rule as SetNormal: Over while expanded, secondOver while collapsed.
            Current = state ? Over : secondOver;
            Invalidate();
        }
        /// <summary>
        /// Клика больше нетути.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SetUp(object sender, MouseEventArgs e)
        {
            // Clearing buttonDown stops OnPaint from drawing the pushed button image. Releasing
            // the mouse shows the Over state of the current set, not the Normal state.
            buttonDown = false;
            Current = state ? Over : secondOver;
            Invalidate();
        }
        /// <summary>
        /// Клик пошел подругому.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SetDown(object sender, MouseEventArgs e)
        {
            // Hit-tests the press location against buttonRegion, in control coordinates. A press
            // on the button neither changes Current nor expands the field.
            if (buttonRegion.IsVisible(e.Location))
            {
                DebugT.WriteLine("search go button");
                if (ButtonExecutesSearch)
                    searchHandler.FireExecuteSearch(false);
                FireButtonClicked();
                // Together with Invalidate, this makes OnPaint draw ButtonImageDown until SetUp
                // runs.
                buttonDown = true;
                Invalidate();
            }
            else
            {
                // Current is chosen before state is set, so the first press on a collapsed field
                // shows secondDown, while a press on an already expanded field shows Down. The
                // text box is then shown, focused and fully selected, so typing replaces the
                // previous query.
                Current = state ? Down : secondDown;
                state = true;
                textBox1.Visible = true;
                textBox1.Focus();
                textBox1.SelectAll();
                Invalidate();
            }
        }

        /// <summary>
        /// The text box is placed at (4,2) at 160x13, has no border, and is anchored to all four
        /// edges so it stretches with the control. It stays hidden until SetDown shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(4, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(160, 13);
            this.textBox1.TabIndex = 0;
            this.textBox1.Visible = false;
            // 
            // ExSearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.textBox1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExSearchControl";
            this.Size = new System.Drawing.Size(189, 18);
            this.Load += new System.EventHandler(this.ExSearchControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Обновляет текущий скин.
        /// </summary>
        /// <param name="skin">скин</param>
        public void SkinUpdate(ExSearchControl.IExSearchSkin skin)
        {
            
            // Each assignment goes through a setter that disposes the image it replaces, so the
            // images from the previously applied skin, or the 1x1 placeholders on the first call,
            // are released here.
            ButtonImageDown = skin.ButtonDown;
            ButtonImageNormal = skin.ButtonNormal;
            ButtonImageOver = skin.ButtonOver;


            SearchLeftImageNormal = skin.SearchLeftNormal;
            SearchLeftImageOver = skin.SearchLeftOver;
            SearchLeftImageDown = skin.SearchLeftDown;

            SearchFillImageNormal = skin.SearchFillNormal;
            SearchFillImageOver = skin.SearchFillOver;
            // All three expanded states below use the pushed left and fill images with the over
            // button, so the open field looks the same whatever the mouse does. Only the collapsed
            // second* states follow the normal, over and pushed images.
            SearchFillImageDown = skin.SearchFillDown;

            //Картинка кнопки при обычном состоянии выпадающего текстового поля.
            this.Normal = new ExVisualState(FactoryBackgrounds.StrechedImage(
                                            SearchLeftImageDown, SearchFillImageDown, ButtonImageOver));
            //Картинка кнопки при мышевквере выпадающего текстового поля.
            this.Over = new ExVisualState(FactoryBackgrounds.StrechedImage(SearchLeftImageDown, SearchFillImageDown, ButtonImageOver));
            //Картинка кнопки при нажатии выпадающего текстового поля.
            this.Down = new ExVisualState(FactoryBackgrounds.StrechedImage(SearchLeftImageDown, SearchFillImageDown, ButtonImageOver));

            //Картинка кнопки при обычном состоянии невыпадающего текстового поля.
            this.secondNormal = new ExVisualState(FactoryBackgrounds.StrechedImage(
                                       SearchLeftImageNormal, SearchFillImageNormal, buttonImageNormal));
            //Картинка кнопки при мышевквере невыпадающего текстового поля.
            this.secondOver = new ExVisualState(FactoryBackgrounds.StrechedImage(SearchLeftImageOver, SearchFillImageOver, ButtonImageOver));
            //Картинка кнопки при нажатии невыпадающего текстового поля.
            this.secondDown = new ExVisualState(FactoryBackgrounds.StrechedImage(SearchLeftImageDown, SearchFillImageDown, ButtonImageOver));

            //Устанавливаем невылавшивающее состояние в качестве стандартного.
            this.Current = this.secondNormal;
            // Recomputes the button bounds from the new button width and the current height,
            // without the extra pixel that OnSizeChanged adds. Current is set to secondNormal
            // above whatever the value of state is.
            this.buttonRegion = new Region(buttonBounds = new Rectangle(this.Width - this.ButtonImageOver.Width,
                                                         0, ButtonImageOver.Width, this.Height));
        }
        /// <summary>
        /// Генерирует событие посику.
        /// </summary>
        public void FireExecuteSearchExternally(object sender, EventArgs e)
        {
            // sender and e are ignored. The signature matches EventHandler so that this method can
            // be subscribed directly to other events.
            searchHandler.FireExecuteSearch(false);
        }
        /// <summary>
        /// Очищает поиск.
        /// </summary>
        public void ClearField()
        {
            // Null or empty text returns at once, so clearing an already empty field starts no
            // search.
            if (String.IsNullOrEmpty(textBox1.Text))
            {
                return;
            }
            textBox1.Text = string.Empty;
            Invalidate();
            // The text is cleared and a repaint is queued to remove the label; the search then
            // runs with the empty text.
            searchHandler.FireExecuteSearch(false);
        }
        /// <summary>
        /// Изменения текста в поле поиска.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The text box tooltip shows the raw query, while the control's tooltip uses the same
            // "Search: '...'" wording that OnPaint draws.
            toolTip1.SetToolTip(textBox1, textBox1.Text);
            toolTip1.SetToolTip(this, String.Format("Search: '{0}'", textBox1.Text));
        }
        /// <summary>
        /// Дает понять поисковой строке провести поиск с указанным текстом
        /// извне.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="text"></param>
        public void ExecuteSearchExternally(object sender, String text)
        {
            // The text is set first so that the search started next reads the new query. sender is
            // passed on, but the called method ignores it.
            textBox1.Text = text;
            this.FireExecuteSearchExternally(sender, EventArgs.Empty);
        }

        /// <summary>
        /// The constructor sets this to true; no code in this class reads it.
        /// </summary>
        private bool registerControl;
        /// <summary>
        /// Требуется ли удерживать контрол в качестве поиска, что бы он не отсеевался.
        /// </summary>
        public bool RegisterControl
        {
            get { return registerControl; }
            set { registerControl = value; }
        }

        private void ExSearchControl_Load(object sender, EventArgs e)
        {

        }

        #region IDisposable Members
        /// <summary>
        /// Уборка за собой.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Owned objects are released only when disposing is true; the base call runs in both
            // cases.
            if (disposing)
            {
                if (this.buttonRegion != null)
                    this.buttonRegion.Dispose();
                if (this.secondDown != null)
                    this.secondDown.Dispose();
                if (this.secondNormal != null)
                    this.secondNormal.Dispose();
                if (this.secondOver != null)
                    this.secondOver.Dispose();
                if (this.font != null)
                    this.font.Dispose();
                // Removing a newly created delegate works because delegates compare equal by
                // target and method.
                this.SizeChanged -= new EventHandler(ExSearchControl_SizeChanged);

                if (this.textBox1 != null)
                {
                    // The handler is unhooked before the text box is disposed, so the disposed box
                    // keeps no reference back to this control.
                    this.textBox1.LostFocus -= new System.EventHandler(this.textBox1_LostFocus);
                    this.textBox1.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Дефолтные скины для поисковой строки.
        /// </summary>
        public class ExSearchSkin : IExSearchSkin
        {
            /// <summary>
            /// The private constructor means instances come only from MagnifySkin and HistorySkin,
            /// and each of those properties builds a new skin on every get.
            /// </summary>
            private ExSearchSkin()
            {
            }

            /// <summary>
            /// The setters are private and are filled only by the object initializers in the two
            /// static properties.
            /// </summary>
            public System.Drawing.Image ButtonDown { get; private set; }
            public System.Drawing.Image ButtonNormal { get; private set; }
            public System.Drawing.Image ButtonOver { get; private set; }
            public System.Drawing.Image SearchLeftNormal { get; private set; }
            public System.Drawing.Image SearchLeftOver { get; private set; }
            public System.Drawing.Image SearchLeftDown { get; private set; }
            public System.Drawing.Image SearchFillNormal { get; private set; }
            public System.Drawing.Image SearchFillOver { get; private set; }
            public System.Drawing.Image SearchFillDown { get; private set; }

            /// <summary>
            /// Скин магнифая.
            /// </summary>
            public static IExSearchSkin MagnifySkin
            {
                get
                {
                    // The button images come from the search2_right_button resources, and the left
                    // and fill images from the matching search2 resources. Each comes in normal,
                    // over and pushed variants.
                    return new ExSearchSkin()
                    {
                        ButtonOver = Properties.Resources.search2_right_button_over,
                        ButtonNormal = Properties.Resources.search2_right_button,
                        ButtonDown = Properties.Resources.search2_right_button_pushed,
                        SearchLeftNormal = Properties.Resources.search2_left,
                        SearchLeftOver = Properties.Resources.search2_left_over,
                        SearchLeftDown = Properties.Resources.search2_left_pushed,
                        SearchFillNormal = Properties.Resources.search2_fill,
                        SearchFillOver = Properties.Resources.search2_fill_over,
                        SearchFillDown = Properties.Resources.search2_fill_pushed
                    };
                }
            }
            /// <summary>
            /// Скин для истории поиска.
            /// </summary>
            public static IExSearchSkin HistorySkin
            {
                get
                {
                    // Same structure as MagnifySkin, but uses the search_history button images and
                    // the search_field left and fill images.
                    return new ExSearchSkin()
                    {
                        ButtonOver = Properties.Resources.search_history_over,
                        ButtonNormal = Properties.Resources.search_history_regular,
                        ButtonDown = Properties.Resources.search_history_pushed,
                        SearchLeftNormal = Properties.Resources.search_field_left_regular,
                        SearchLeftOver = Properties.Resources.search_field_left_over,
                        SearchLeftDown = Properties.Resources.search_field_left_pushed,
                        SearchFillNormal = Properties.Resources.search_field_regular,
                        SearchFillOver = Properties.Resources.search_field_over,
                        SearchFillDown = Properties.Resources.search_field_pushed
                    };
                }
            }

            /// <summary>
            /// Releases only the three button images and leaves the six left and fill images alone.
            /// After SkinUpdate the control holds these same image objects, so a skin passed to
            /// SkinUpdate must not be disposed while the control still draws with it.
            /// </summary>
            public void Dispose()
            {
                ButtonOver.Dispose();
                ButtonNormal.Dispose();
                ButtonDown.Dispose();
            }
        }

        /// <summary>
        /// Интерфейс скина для текстового поиска.
        /// </summary>
        public interface IExSearchSkin : ISkin, IDisposable
        {
            /// <summary>
            /// There are nine images: pushed, normal and over variants for the button, the left
            /// edge and the fill. SkinUpdate reads all nine.
            /// </summary>
            System.Drawing.Image ButtonDown { get;  }
            System.Drawing.Image ButtonNormal { get; }
            System.Drawing.Image ButtonOver { get; }
            System.Drawing.Image SearchLeftNormal { get; }
            System.Drawing.Image SearchLeftOver { get; }
            System.Drawing.Image SearchLeftDown { get; }
            System.Drawing.Image SearchFillNormal { get; }
            System.Drawing.Image SearchFillOver { get; }
            System.Drawing.Image SearchFillDown { get; }
        }
    }
}
