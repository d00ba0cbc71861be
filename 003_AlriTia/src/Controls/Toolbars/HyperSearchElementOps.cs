using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Extra;
using static AlriTia.Extra.More.Generics;
using AlriTia.Proxies;
using static AlriTia.UIFacade;
using AlriTia.Windows;
using QuariVia.Data;

namespace AlriTia.Controls.Toolbars
{
	/// <summary>
	/// Класс предоставляет управление элементами в фрейме поиска. Класс регистриует необходимые
	/// обработчики событий, содержит необходимые поля, действия.
	/// </summary>
	public class HyperSearchElementOps<T> : HyperSearchBoxStrip.HyperSearchOps where T : class, IData
	{
		#region Fields & Properties

		/// <summary>
		/// Called on every ElementsList read, so each read returns a freshly generated list.
		/// </summary>
		private readonly System.Func <List <T>> elementsListGenerator;

		/// <summary>
		/// Поле содержит указатель на выделенный элемент.
		/// </summary>
		private T selectedElement;

		#endregion

		#region Events & Raisers

		#region OnElementSelected

		/// <summary>
		/// Событие. Возникает в тот момент, когда был выбран тот или иной элемент.
		/// </summary>
		public event EventHandler<ElementEventArgs> ElementSelected;

		/// <summary>
		/// The parameter hides the field of the same name.
		/// </summary>
		private void FireElementSelected (T selectedElement)
		{
			if (ElementSelected != null)
			{
				ElementSelected (this, new ElementEventArgs
				{
					SelectedElement = selectedElement
				});
			}
		}

		/// <summary>
		/// Определение аргументов обработчика событий элемента выбранного в фрейме.
		/// </summary>
		public class ElementEventArgs : EventArgs
		{
			private T selectedElement;

			/// <summary>
			/// Получить/Задать указатель на выбранный в фрейме элемент.
			/// </summary>
			public T SelectedElement
			{
				get { return selectedElement; }
				set { selectedElement = value; }
			}
		}

		#endregion

		#endregion
		
		public HyperSearchElementOps (System.Func <List <T>> elementsListGenerator)
		{
			this.elementsListGenerator = elementsListGenerator;
			// The constraint is Groups for every T.
			SearchConstraint = SearchProxy.SearchConstraints.Groups;
		}

		#region Override members

		/// <summary>
		/// Метод открывает дополнительный терминал и обрабатывает событие его закрытия.
		/// </summary>
		/// <param name="strip">Принимает указатель на фрейм, из которого вызывается дополнительный терминал.</param>
		public override void OpenExtendedDropDown (HyperSearchBoxStrip strip)
		{
			base.OpenExtendedDropDown (strip);

			DebugT.WriteLine ("MeetingsHyperSearch : Open Extended");

			// Расчитывает позицию относительно указанного фрейма и сторонного контрола.
			Point pClient = DialogsAssistant.CalcPosition(strip, ContentAlignment.TopLeft);

			//Открытие панели выбора элементов.
			var selectedElements = new List<T>();
			// The current pick becomes the preselection. The list stays empty if nothing has been
			// picked yet.
			if (selectedElement != null) selectedElements.Add(selectedElement);
			
			// ElementsList is evaluated once, when the list opens.
			UIFacade.Dialogs.SelectElementsFloat(GetHandle.Invoke(), pClient, strip.Width - 1, selectedElements, 
				x => false, (sender, e) =>
				{
					var newSelectedElements = e.Item;
					// Only the first picked item is kept. An empty result leaves the previous
					// selection in place and fires no event.
					if (newSelectedElements.Count > 0)
					{
						selectedElement = newSelectedElements[0];
						FireElementSelected (selectedElement);
					}

					// The box is redrawn on every close. After an empty pick it shows
					// NoItemsLabel, even though selectedElement still holds the old item.
					HyperSearchBoxStrip.SnapShot.CreateSnapShot (newSelectedElements, NoItemsLabel).Restore (strip);

					// Инициализация события закрытия дополнительного терминала.
					InvokeExtendedClosed();
				}, ElementsList, false, false, false);
		}

		#endregion

		/// <summary>
		/// Поле содержит список доступных для выбора элементов.
		/// </summary>
		public List<T> ElementsList
		{
			get { return elementsListGenerator(); }
		}
		
		public override void LoadElement (IContent element, HyperSearchBoxStrip strip)
		{
			// An element that is not a T gives null here. LoadElement never fires ElementSelected.
			selectedElement = element as T;
			HyperSearchBoxStrip.SnapShot.CreateSnapShot (new List<T> { selectedElement }, NoItemsLabel).Restore (strip);
		}
	}
}
