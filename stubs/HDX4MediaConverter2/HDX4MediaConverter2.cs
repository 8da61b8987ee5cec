// Stand-in for HDX4MediaConverter2, the native media converter (COM) that BatchEncoder drives and
// that can't be had here. It holds only the members BatchEncoder calls and hands the work on to
// ffmpeg (FfmpegPath, else `ffmpeg` on PATH): each job's chosen streams of the input go to the
// output file (format by its extension), trimmed to start..end when end > start. Like the COM
// object it raises its events on the thread that created it (its SynchronizationContext, else
// that of the first EncRun's thread).
// OnStop: 0 done, 1 stopped by EncStop, >1 error (after OnError with ffmpeg's message).
// The profile is not used: ffmpeg picks the encoder from the output file's extension.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace HDX4MediaConverter2
{
    public delegate void _IHDX4MediaConverterEventSink_OnErrorEventHandler(int hrCode, string strDescription);
    public delegate void _IHDX4MediaConverterEventSink_OnProgressEventHandler(int iProgress, string strOutputFile);
    public delegate void _IHDX4MediaConverterEventSink_OnStartEventHandler();
    public delegate void _IHDX4MediaConverterEventSink_OnStopEventHandler(int hrCode);

    public interface CHDX4MediaConverterJobImpl
    {
        void SetProfile(string profile);
        void CreateFileJob(string outputFile, string inputFile, double start, double end);
        void AddVideoStream(int inputStream, int outputStream);
        void AddAudioStream(int inputStream, int outputStream);
    }

    public class CHDX4MediaConverterJobImplClass : CHDX4MediaConverterJobImpl
    {
        internal string OutputFile, InputFile;
        internal double Start, End = -1;
        internal readonly List<string> Maps = new List<string>();

        public void SetProfile(string profile) { }

        public void CreateFileJob(string outputFile, string inputFile, double start, double end)
        {
            OutputFile = outputFile;
            InputFile = inputFile;
            Start = start;
            End = end;
        }

        public void AddVideoStream(int inputStream, int outputStream) { Maps.Add("0:v:" + inputStream); }

        public void AddAudioStream(int inputStream, int outputStream) { Maps.Add("0:a:" + inputStream); }
    }

    public class CHDX4MediaConverterImpl
    {
        private const int Done = 0, Stopped = 1, Failed = 2;

        public event _IHDX4MediaConverterEventSink_OnErrorEventHandler OnError;
        public event _IHDX4MediaConverterEventSink_OnProgressEventHandler OnProgress;
        public event _IHDX4MediaConverterEventSink_OnStartEventHandler OnStart;
        public event _IHDX4MediaConverterEventSink_OnStopEventHandler OnStop;

        // The ffmpeg executable; empty means `ffmpeg` on PATH.
        public string FfmpegPath { get; set; }

        private SynchronizationContext _context = SynchronizationContext.Current;
        private readonly Queue<CHDX4MediaConverterJobImplClass> _jobs = new Queue<CHDX4MediaConverterJobImplClass>();
        private readonly object _lock = new object();
        private Process _process;
        private bool _running, _stopped;

        public void AddJob(CHDX4MediaConverterJobImpl job)
        {
            lock (_lock) _jobs.Enqueue((CHDX4MediaConverterJobImplClass)job);
        }

        // Runs the queued jobs one after another on a worker thread; jobs added meanwhile join the run.
        public void EncRun()
        {
            lock (_lock)
            {
                if (_running || _jobs.Count == 0) return;
                _running = true;
                _stopped = false;
                if (_context == null) _context = SynchronizationContext.Current;
            }
            new Thread(RunJobs) { IsBackground = true }.Start();
        }

        // Drops the queued jobs and ends the running ffmpeg; the run stops with 1. An error ends the run too.
        public void EncStop()
        {
            lock (_lock)
            {
                if (!_running) return;
                _stopped = true;
                _jobs.Clear();
                try { if (_process != null && !_process.HasExited) _process.Kill(); } catch (InvalidOperationException) { }
            }
        }

        private void Raise(Action action)
        {
            if (_context != null) _context.Post(_ => action(), null); else action();
        }

        private void RunJobs()
        {
            Raise(() => OnStart?.Invoke());
            int result = Done;
            while (result == Done)
            {
                CHDX4MediaConverterJobImplClass job;
                lock (_lock)
                {
                    if (_stopped || _jobs.Count == 0) break;
                    job = _jobs.Dequeue();
                }
                result = RunJob(job);
            }
            lock (_lock)
            {
                if (_stopped) result = Stopped;
                if (result != Done) _jobs.Clear();
                _running = false;
                _process = null;
            }
            Raise(() => OnStop?.Invoke(result));
        }

        private int RunJob(CHDX4MediaConverterJobImplClass job)
        {
            var inv = CultureInfo.InvariantCulture;
            bool trim = job.End > job.Start;
            string args = "-hide_banner -nostdin -y -i " + Quote(job.InputFile);
            foreach (string map in job.Maps) args += " -map " + map;
            if (trim) args += string.Format(inv, " -ss {0} -t {1}", job.Start, job.End - job.Start);
            args += " -progress pipe:1 -nostats " + Quote(job.OutputFile);

            var psi = new ProcessStartInfo(string.IsNullOrEmpty(FfmpegPath) ? "ffmpeg" : FfmpegPath, args)
            {
                UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            double duration = trim ? job.End - job.Start : 0;
            int lastPercent = -1;
            string lastError = null;
            var process = new Process { StartInfo = psi };
            process.ErrorDataReceived += (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(e.Data)) return;
                lastError = e.Data.Trim();
                Match m = Regex.Match(e.Data, @"^\s*Duration: (\d+):(\d\d):(\d\d(?:\.\d+)?)");
                if (m.Success && duration <= 0)
                    duration = int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 + double.Parse(m.Groups[3].Value, inv);
            };
            process.OutputDataReceived += (s, e) =>
            {
                long us;
                int percent;
                if (e.Data == "progress=end") percent = 100;
                else if (e.Data != null && e.Data.StartsWith("out_time_ms=") && duration > 0 && long.TryParse(e.Data.Substring(12), out us))
                    percent = (int)Math.Max(0, Math.Min(100, us / 1e4 / duration));
                else return;
                if (percent == lastPercent) return;
                lastPercent = percent;
                Raise(() => OnProgress?.Invoke(percent, job.OutputFile));
            };
            try
            {
                lock (_lock)
                {
                    if (_stopped) return Stopped;
                    process.Start();
                    _process = process;
                }
            }
            catch (Exception ex)
            {
                Raise(() => OnError?.Invoke(Failed, ex.Message));
                return Failed;
            }
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            process.WaitForExit();
            lock (_lock) if (_stopped) return Stopped;
            if (process.ExitCode == 0) return Done;
            int code = process.ExitCode;
            string message = lastError ?? "ffmpeg exited with " + code;
            Raise(() => OnError?.Invoke(code, message));
            return Failed;
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\"", "\\\"") + "\"";
        }
    }
}
