using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace GardaRia.Utils
{
	/// <summary>
	/// Класс создан для увеличения производительности выполнения фоновых задач, который с помощью этого класса ставятся в очередь.
	/// </summary>
	/// <remarks>
	///  Задачи из очереди выполняются по одной в отдельном фоновом потоке.
	///  
	///  Здесь вы можете явно указать выполнять задачи в вызывающем потоке. Для этого выставьте свойство OnlySTAInvoke в True
	///  </remarks>
	internal sealed class ThreadQueue
	{
		/// <summary>
		/// Происходит при неперехваченном исключении в процессе работы фоновой задачи.
		/// </summary>
		public static event ErrorEventHandler Error;

		private void OnError(Exception ex)
		{
			try
			{
				// Exceptions thrown by handlers are swallowed so that they cannot stop the worker.
				if (Error != null && ex != null)
					Error(this, new ErrorEventArgs(ex));
			}
			catch
			{

			}
		}

		/// <summary>
		/// Делегат для запуска метода в ThreadQueue
		/// </summary>
		public delegate void MethodInvoker();

		public static bool OnlySTAInvoke { get; set; }
		public static bool SuspendInvoke { get; set; }

		private static ThreadQueue instance;
		public static ThreadQueue Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ThreadQueue();
				}
				return instance;
			}
		}

		/// <summary>
		/// Отображает количество сгенерированных имён потоков.
		/// </summary>
		static int invokeCount;

		/// <summary>
		/// Отображает состояние, выполняется ли в данный момент очередь или нет.
		/// </summary>
		bool Running;

		/// <summary>
		/// Признак того, что объект был завершён.
		/// </summary>
		bool Finalized;

		bool Waiting;

		readonly object lockRunning = new object();
		readonly Queue<MethodInvoker> Items;
		AutoResetEvent Done;

		static readonly DateTime Created = DateTime.Now;

		/// <summary>
		/// Конструктор класса <see cref="ThreadQueue"/>
		/// </summary>
		private ThreadQueue()
		{
			Items = new Queue<MethodInvoker>();
		}

		/// <summary>
		/// Ожидает завершения выполнения операции.
		/// </summary>
		public void Wait()
		{
			if (!Waiting)
				try
				{
					Waiting = true;
					if (!Running) return;
					Done = new AutoResetEvent(false);
					int i = 0;
					// Gives up after about 60 seconds: at most 60 waits of one second each.
					while (Running && (i++ < 60))
						Done.WaitOne(1000);
				}
				catch
				{
				}
				finally
				{
					Done = null;
					Waiting = false;
				}
		}

		/// <summary>
		/// Завершает объект <see cref="ThreadQueue"/> с принудительными действиями удаления объекта, ожидания окончания работы последней задачи и потребления памяти объектом очередь.
		/// </summary>
		~ThreadQueue()
		{
			if (!Finalized)
			{
				try
				{
					Finalized = true;
					if (Items != null)
					{
						if (Items.Count <= 0) return;
						if (!Waiting) Wait();
						Items.Clear();
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// Помещает задание в очередь задач.
		/// </summary>
		/// <param name="method">Задача</param>
		public void Invoke(MethodInvoker method)
		{
			if (method == null || Finalized)
				return;

			// Both switches run the job on the caller's thread, so the background-only skip in
			// BeginInvoke is never reached from here.
			if (OnlySTAInvoke || SuspendInvoke)
			{
				method();
				return;
			}

			lock (Items)
				Items.Enqueue(method);

			if (Running)
				return;

			BeginInvoke(Procedure, GetType().Name, true, false);
			return;
		}

		void Procedure()
		{
			// Only one worker may run the queue; a second thread started at the same time returns
			// here.
			lock (lockRunning) {
				if (Running || Finalized)
					return;
				Running = true;
			}
			try
			{
				DateTime LastTime = DateTime.Now;
				// The worker ends after 5 minutes without a job; Running then goes false and the
				// next Invoke starts a new worker.
				while ((!Finalized || Waiting) && ((DateTime.Now - LastTime).TotalMinutes < 5))
				{
					MethodInvoker method = null;
					// For the first 5 seconds after the type is loaded, the worker takes no job
					// and keeps resetting its idle timer, so queued jobs wait until then unless
					// someone calls Wait.
					if (!Waiting && (DateTime.Now - Created).TotalSeconds < 5) //первые 5 секунд он живет без сна
						LastTime = DateTime.Now;
					else
					{
						lock (Items)
						{
							if (Items.Count > 0)
								method = Items.Dequeue();
						}
					}
					if (method == null)
					{
						// When a caller is waiting and the queue is empty, leave the loop so
						// OnAfterRun can signal Done.
						if (Waiting)
							break;
						Thread.Sleep(200);
					}
					else
					{
						LastTime = DateTime.Now;
						try
						{
							method();
						}
						catch (ThreadAbortException)
						{
						}
						catch (ThreadInterruptedException)
						{
						}
						catch (Exception ex)
						{
							OnError(ex);
						}
					}
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (ThreadInterruptedException)
			{
			}
			catch (Exception ex)
			{
				OnError(ex);
			}
			finally
			{
				OnAfterRun();
			}
		}

		void OnAfterRun()
		{
			try
			{
				if (Waiting
					&& Done != null
					)
					Done.Set();
			}
			catch { }
			finally
			{
				Running = false;
			}
		}

		/// <summary>
		/// Запускает задание в отдельном потоке.
		/// </summary>
		/// <param name="method">Метод задачи.</param>
		/// <param name="Name">Имя задачи (для трекинга работы)</param>
		/// <param name="onlyBackground">Пометить задачу как фоновую</param>
		/// <param name="lowestPriority">Пометить задачу как задачу с наинизшим приоритетом.</param>
		public static void BeginInvoke(MethodInvoker method, string Name, bool onlyBackground, bool lowestPriority)
		{
			if (method == null) throw new ArgumentNullException("method");

			try
			{
				if (OnlySTAInvoke)
				{
					if (onlyBackground)
					{
						Debug.WriteLine("Action was skipped because currently you are in OnlySTA mode.", Name);
						return;
					}
					method();
					return;
				}
				if (String.IsNullOrEmpty(Name))
					Name = GenerateThreadName(method);

				// A background thread does not keep the process alive on exit.
				new Thread(method.Invoke) {IsBackground = true, Priority = lowestPriority ? ThreadPriority.Lowest : ThreadPriority.Normal, Name = Name }.Start();
			}
			catch (ThreadAbortException)
			{
			}
		}

		static string GenerateThreadName(MethodInvoker method)
		{
			string name = "";
			if (method != null)
			{
				try
				{
					if (method.Method != null)
						name = method.Method.Name ?? "";
				}
				catch { }
				finally
				{
					if (name.Length > 0) name += "_";
				}
			}
			// The counter is written in hex, so the 26th name for a method named Save is
			// "Save_1a".
			name += String.Format("{0:x}", ++invokeCount);
			return name;
		}
	}
}
