/*
 * Keeps one timing record per caller name in a shared, case-insensitive registry and accumulates
 * statistics across repeated Start and Stop pairs. The static Get and StartNew methods look up or
 * create a record by its trimmed name, which can be prefixed by a type's full name and "+".
 * Callers then start and stop that instance directly. Print ends any run in progress and writes
 * the count, minimum, maximum, average and total to the debug output. Disposing an instance ends
 * its run and, when AutoPrintOnClose is set, prints its figures.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

public sealed class Stopwatch : IDisposable
{
    /// <summary>
    /// Created by the first call to Get, and keys compare by current culture ignoring case, so
    /// "Load" and "load" share one record. Print(string) only reads the registry and never adds a
    /// name.
    /// </summary>
    private static Dictionary<string, Stopwatch> Performances;
    private bool isRunning;
    /// <summary>
    /// Null until the first Start and again after Reset. Each Start resets and reuses it, so it
    /// measures only the current run.
    /// </summary>
    private System.Diagnostics.Stopwatch Timer;
    /// <summary>
    /// Read at dispose time: when true, disposing an instance prints its statistics.
    /// </summary>
    public static bool AutoPrintOnClose = false;

    private Stopwatch(string Caller)
    {
        this.Caller = Caller ?? "";
        Reset();
    }

    public string Caller { get; private set; }
    public TimeSpan? MaximumElapsedTime { get; private set; }
    public TimeSpan? MinimumElapsedTime { get; private set; }
    public TimeSpan? AverageElapsedTime { get; private set; }
    public TimeSpan? TotalElapsedTime { get; private set; }
    public TimeSpan? ElapsedTime { get; private set; }
    public int Count { get; private set; }

    public bool IsRunning
    {
        // Both flags are checked, so the property reports not running once Stop or Reset has run.
        get { return isRunning && Timer != null && Timer.IsRunning; }
    }

    [DebuggerStepThrough]
    public static void PrintAll()
    {
        if (Performances != null && Performances.Count > 0)
        {
            foreach (Stopwatch perf in Performances.Values)
                perf.Print();
        }
    }
    [DebuggerStepThrough]
    public static Stopwatch Get(Type callerType, string callerName)
    {
        if (callerType == null) return Get(callerName);
        // For type My.App.Loader and name "Read" the key is "My.App.Loader+Read"; a null type uses
        // the name alone.
        return Get(callerType.FullName + "+" + callerName);
    }

    [DebuggerStepThrough]
    public static Stopwatch Get(string Caller)
    {
        Stopwatch result = null;
        if (Performances == null)
            Performances = new Dictionary<string, Stopwatch>(StringComparer.CurrentCultureIgnoreCase);
        // A null name becomes the empty key and surrounding spaces are trimmed, so " Read " and
        // "Read" reach the same record.
        Caller = (Caller ?? "").Trim();
        if (!Performances.TryGetValue(Caller, out result))
        {
            result = new Stopwatch(Caller);
            Performances.Add(Caller, result);
        }
        return result;
    }
    [DebuggerStepThrough]
    public static Stopwatch StartNew(Type callerType, string callerName)
    {
        if (callerType == null) return StartNew(callerName);
        return StartNew(callerType.FullName + "+" + callerName);
    }
    [DebuggerStepThrough]
    public static Stopwatch StartNew(string Caller)
    {
        var sw = Get(Caller);
        if (sw != null)
            sw.Start();
        return sw;
    }
    [DebuggerStepThrough]
    public static void Print(string Caller)
    {
        Stopwatch result = null;
        Caller = (Caller ?? "").Trim();
        // An unknown name prints nothing and creates no record.
        if (Performances != null && Performances.TryGetValue(Caller, out result) && result != null)
            result.Print();
    }
    [DebuggerStepThrough]
    public static void Print(Type callerType, string callerName)
    {
        if (callerType == null) Print(callerName);
        else
            Print(callerType.FullName + "+" + callerName);
    }

    [DebuggerStepThrough]
    public void Reset()
    {
        // Clears all statistics, unlike Start, which keeps them and only restarts the timer.
        Count = 0;
        if (Timer != null && Timer.IsRunning)
            Timer.Stop();
        Timer = null;
        MaximumElapsedTime = null;
        MinimumElapsedTime = null;
        TotalElapsedTime = null;
        AverageElapsedTime = null;
        ElapsedTime = null;
        isRunning = false;
    }

    [DebuggerStepThrough]
    public void Start()
    {
        if (Timer != null)
        {
            if (Timer.IsRunning)
                Timer.Stop();
            Timer.Reset();
        }
        else
            Timer = new System.Diagnostics.Stopwatch();
        // Cleared so ToString shows no time until this run is stopped, while Count and totals from
        // earlier runs stay.
        ElapsedTime = null;
        Timer.Start();
        isRunning = true;
    }

    [DebuggerStepThrough]
    public void Stop()
    {
        // Only a running timer is recorded, so a second Stop adds nothing to Count.
        if (Timer != null && Timer.IsRunning)
        {
            Timer.Stop();
            ElapsedTime = Timer.Elapsed;
            Count += 1;
            if (!MaximumElapsedTime.HasValue || MaximumElapsedTime.Value < ElapsedTime)
                MaximumElapsedTime = ElapsedTime;
            if (!MinimumElapsedTime.HasValue || MinimumElapsedTime.Value > ElapsedTime)
                MinimumElapsedTime = ElapsedTime;
            TotalElapsedTime = TotalElapsedTime.GetValueOrDefault() + ElapsedTime;
            // Uses integer tick division: runs of 100 ms and 250 ms give Total 350 ms, Count 2,
            // Average 175 ms, Minimum 100 ms and Maximum 250 ms.
            AverageElapsedTime = new TimeSpan(TotalElapsedTime.Value.Ticks / Count);
        }
        isRunning = false;
    }

    [DebuggerStepThrough]
    public void Print()
    {
        string text = "";
        // Stopping first folds any run in progress into the figures before they are written.
        Stop();
        // A single run shows only its total. With Count 0 the text stays empty and nothing is
        // written.
        if (Count == 1)
        {
            if (TotalElapsedTime.HasValue)
                text = "Total:   " + TotalElapsedTime.Value.ToString() + "\n";
        }
        else if (Count > 1)
        {
            text = text + "Count:  " + Count + " item(s)\n";
            if (MinimumElapsedTime.HasValue)
                text = text + "Minimum:  " + MinimumElapsedTime.Value.ToString() + "\n";
            if (MaximumElapsedTime.HasValue)
                text = text + "Maximum: " + MaximumElapsedTime.Value.ToString() + "\n";
            if (AverageElapsedTime.HasValue)
                text = text + "Average:   " + AverageElapsedTime.Value.ToString() + "\n";
            if (TotalElapsedTime.HasValue)
                text = text + "Total:   " + TotalElapsedTime.Value.ToString() + "\n";
        }
        if (!string.IsNullOrEmpty(text))
            Debug.WriteLine(Caller + " Performances: \n" + text);
    }

    [DebuggerStepThrough]
    public override string ToString()
    {
        // A null ElapsedTime, either never stopped or restarted, prints as an empty string after
        // the colon.
        return Caller + ": " + ElapsedTime.ToString();
    }

    ~Stopwatch()
    {
        ((IDisposable)this).Dispose();
    }

    private bool Disposed = false;
    [DebuggerStepThrough]
    void IDisposable.Dispose()
    {
        try
        {
            if (!Disposed)
            {
                // Set before printing, so later disposals of this shared record, including the
                // finalizer, skip printing and only stop it.
                Disposed = true;
                if (AutoPrintOnClose)
                    this.Print();
                GC.SuppressFinalize(this);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from printing are reported as warnings instead of leaving Dispose.
            Diagnostic.Errors.OnWarning(this, ex);
        }
        finally
        {
            // Runs on every dispose or finalization and ends any run in progress of this instance;
            // the shared registry and the statistics of every name are kept.
            Stop();
        }
    }
}
