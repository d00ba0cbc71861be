using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using Diagnostic;

namespace AlriTia.Controls.Wall.Tech
{
    /// <summary>
    /// Maps each standard control type to a factory for its live replacement. dictTypes pairs the
    /// same standard types with the interface each replacement exposes.
    /// </summary>
    public class FactoryControlAnalyzer : IDisposable
    {
        /// <summary>
        /// Хранение базового типа и типа при инстанцировании.
        /// </summary>
        private Dictionary<Type, Func<Control>> dict;

        /// <summary>
        /// Хранение связки базового типа и типа в контейнере LayoutRepository
        /// </summary>
        private Dictionary<Type, Type> dictTypes;

        public FactoryControlAnalyzer()
        {
            // Each factory call builds a new instance. The initialisers set the properties the
            // replacement needs on the wall.
            dict = new Dictionary<Type, Func<Control>>
                       {
                           {typeof (Button), () => new ButtonOver()},
                           {typeof (CheckBox), () => new CheckBoxOver()},
                           {typeof (Label), () => new LabelOver()},
                           {typeof (LinkLabel), () => new LinkOver {UseMnemonic = false}},
                           {typeof (PictureBox), () => new PictureBoxOver()},
                           {typeof (MonthCalendar), () => new MonthCalendarOver()},
                           {typeof (ToolStripWithCount), () => new ToolStripWithCountOver
                                                                  {
                                                                      AutoSize = false,
                                                                      Dock = DockStyle.None,
                                                                      Margin = new Padding(0)
                                                                  }
                           },
                           {typeof (TextBox), () => new TextBoxOver {Multiline = true, BorderStyle = BorderStyle.None}}
                       };
            dictTypes = new Dictionary<Type, Type>
                            {
                                {typeof (Button), typeof (IButton)},
                                {typeof (CheckBox), typeof (ICheckBox)},
                                {typeof (Label), typeof (ILabel)},
                                {typeof (LinkLabel), typeof (ILink)},
                                {typeof (PictureBox), typeof (IPictureBox)},
                                {typeof (MonthCalendar), typeof (IMonthCalendar)},
                                {typeof (ToolStripWithCount), typeof (IToolStripWithCount)},
                                {typeof (TextBox), typeof (ITextBox)}
                            };
        }

        /// <summary>
        /// Загрузка нового типа для анализа и обработки.
        /// </summary>
        /// <typeparam name="T">Тип обрабатываемого элемента.</typeparam>
        /// <param name="control">Указатель на функцию инстанцирования обрабатываемого элемента.</param>
        public void LoadType<T> (Func<T> control) where T : Control, IComeToLife
        {
            // Keyed by the direct base type of T, so T must derive straight from the standard
            // control it replaces; for example, ButtonOver is keyed as Button. Any existing entry
            // is overwritten. The wrapper lambda stores the factory as a Func<Control>.
            dict[typeof (T).BaseType] = () => control();
        }

        /// <summary>
        /// Load a custom type for analyze and processing.
        /// </summary>
        /// <typeparam name="T">Type of element to process.</typeparam>
        /// <param name="control">Pointer to the function instantiation of the element to process.</param>
        public void LoadCustomType<T>(Func<T> control) where T : Control, IComeToLife
        {
            // Keyed by T itself, not its base type, so Create must be asked for T.
            dict[typeof(T)] = () => control();
        }

        /// <summary>
        /// Загрузка нового типа для анализа и обработки если этот тип переопределён и ранее не был загружен.
        /// </summary>
        /// <typeparam name="T">Тип обрабатываемого элемента.</typeparam>
        /// <param name="control">Указатель на функцию инстанцирования обрабатываемого элемента.</param>
        public void TryLoadType<T> (Func<T> control) where T : Control, IComeToLife
        {
            // Adds only when no entry exists for the base type. The built-in constructor entries
            // therefore stay in place.
            if (dict.ContainsKey(typeof(T).BaseType)) return;
            LoadType(control);
        }

        /// <summary>
        /// Проверка указанного переопределённого типа элемента на предмет того, был ли он загружен.
        /// </summary>
        /// <param name="control">Переопределённый тип элемента.</param>
        /// <returns> <code>TRUE</code> - если элемент с указанным типом ранее был загружен. <code>FALSE</code> - в противном случае.</returns>
        public bool IsLoaded(Type control)
        {
            // Looks up the key exactly as given. For types added through LoadType, pass the
            // standard base type.
            return dict.ContainsKey(control);
        }

        /// <summary>
        /// Инстанцирование элемента переопределённного указанного типа.
        /// </summary>
        /// <param name="control">Тип элемента для инстанцирования.</param>
        /// <returns>Указатель на созданный элемент.</returns>
        public IComeToLife Create (Type control)
        {
            // An unregistered type throws KeyNotFoundException. It is reported and the fallback
            // control is returned.
            try
            {
                // A factory whose control does not implement IComeToLife yields null here, not the
                // fallback.
                return dict[control]() as IComeToLife;
            }
            catch (Exception e)
            {
                Errors.OnError(this, e);
            }

            // Reached only after an exception.
            return new DefaultControl();
        }

        /// <summary>
        /// Создание кода инстанцирования проанализированного элемента
        /// </summary>
        /// <typeparam name="T">Интерфейс проанализированного элемента</typeparam>
        /// <param name="control">Проанализированный элемент</param>
        /// <returns></returns>
        public static string ProduceInstCode<T>(Control control) where T : IComeToLife
        {
            // Emits one "control.<property> = <value>;" line per property of the interface T.
            StringBuilder code = new StringBuilder();
            var properties = typeof(T).GetProperties();
            
            var values = new Dictionary<string, string>();

            // Reads every public property of the control's runtime type, not of T.
            new List<System.Reflection.PropertyInfo>(control.GetType().GetProperties()).ForEach(prop =>
                values[prop.Name] = (prop.GetValue(control, null) ?? "null").ToString());

            foreach (var prop in properties)
            {
                code.AppendLine("control." + prop.Name + " = " + values [prop.Name] + ";");
            }
            return code.ToString();
        }

        /// <summary>
        /// After this, every Create call reports an error and returns DefaultControl.
        /// </summary>
        public void Dispose()
        {
            dict.Clear();
            dictTypes.Clear();
        }

        /// <summary>
        /// Стандартный контрол. Вспомогательный контрол используемый для отображения при отображении обьекта типа, которые ещё не был проанализирован и загружен.
        /// </summary>
        private class DefaultControl : Control, IComeToLife
        {
            #region Члены IComeToLife

            public bool IsTemp { get; set; }

            public HotSpot2 CurrentOwner { get; set; }

            public Control control { get { return this; } }

			/// <summary>
			/// Raises nothing, so OnResetEvent subscribers are never called for the fallback
			/// control.
			/// </summary>
			public void ResetEvents()
            {
            }

			public event EventHandler OnResetEvent;

			/// <summary>
			/// The explicit members forward to the inherited Control members, so callers using
			/// IComeToLife move, size and show the real control.
			/// </summary>
			Point IComeToLife.Location
			{
				get { return Location; }
				set { Location = value; }
			}

			/// <summary>
			/// Reads and writes the control's own Bounds.
			/// </summary>
			Rectangle IComeToLife.Bounds
			{
				get { return Bounds; }
				set { Bounds = value; }
			}

			Size IComeToLife.Size
			{
				get { return Size; }
				set { Size = value; }
			}

			bool IComeToLife.Visible
			{
				get { return Visible; }
				set { Visible = value; }
			}

			event EventHandler IComeToLife.LostFocus
			{
				add { LostFocus += value; }
				remove { LostFocus -= value; }
			}

			event EventHandler IComeToLife.MouseLeave
			{
				add { MouseLeave += value; }
				remove { MouseLeave -= value; }
			}

			event MouseEventHandler IComeToLife.MouseWheel
			{
				add { MouseWheel += value; }
				remove { MouseWheel -= value; }
			}

			void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
			{
				DrawToBitmap(bitmap, targetBounds);
			}

			#endregion
			
		}
	}
}
