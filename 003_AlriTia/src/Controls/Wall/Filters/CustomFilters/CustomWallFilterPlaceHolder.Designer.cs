using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace AlriTia.Controls.Wall.Filters.CustomFilters
{
    /// <summary>
    /// Представление над кастомным фильтром.
    /// Отрисовывает LinkLabel с текстом фильтра.
    /// <see cref="ICustomWallFilterPlaceHolder"/>
    /// </summary>
    public partial class CustomWallFilterPlaceHolder
    {
        /// <summary>
        /// Элемент управления который будет отрисован
        /// </summary>
        private LinkLabel linkLabel1;

        /// <summary>
        /// Текст который будет отображен.
        /// </summary>
        public string LabelText
        {
            get { return this.linkLabel1.Text; }
            set { this.linkLabel1.Text = value; }
        }

        /// <summary>
        /// Событие возникающее при нажатии на линк в lbl
        /// </summary>
        public event LinkLabelLinkClickedEventHandler LinkClicked
        {
            add { linkLabel1.LinkClicked += value; }
            remove { linkLabel1.LinkClicked -= value; }
        }

        /// <summary>
        /// Обязательная переменная конструктора
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Конструктор.
        /// Инициализирует компонеты.
        /// </summary>
        public CustomWallFilterPlaceHolder()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Инициализация и конфигурация компонетов.
        /// </summary>
        void InitializeComponent()
        {
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabel1.Location = new System.Drawing.Point(4, 4);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(53, 13);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            // 
            // CustomWallFilterPlaceHolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabel1);
            this.MinimumSize = new System.Drawing.Size(237, 20);
            this.Name = "CustomWallFilterPlaceHolder";
            this.Size = new System.Drawing.Size(237, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
