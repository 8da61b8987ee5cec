/*
 * Queues conversion jobs on one shared converter and passes its progress and stop events on to a
 * list control. Callers add video or audio jobs and then call Run to start encoding or Abort to
 * stop it. Converter exceptions are caught, and the outcome is left in the public flags.
 */
using System;
using System.Windows;
using System.IO;
using System.Runtime.InteropServices;
using Ralbevel.ApplicationUtils;
using HDX4MediaConverter2;


namespace MovieSaver4
{
  public partial class BatchEncoder
  {
    /// <summary>
    /// Null until the first AddVideoFile or AddAudioFile call; the control passed in the most
    /// recent call receives every progress and stop callback.
    /// </summary>
    private ucVideoList m_ctrlVideoList;
    private CHDX4MediaConverterImpl m_HDX4MediaConverter;

    public string FfmpegPath { get { return m_HDX4MediaConverter.FfmpegPath; } set { m_HDX4MediaConverter.FfmpegPath = value; } }
    public int MaxParallelOperations { get; set; }

    public BatchEncoder()
    {
      m_HDX4MediaConverter = new CHDX4MediaConverterImpl();
      m_HDX4MediaConverter.OnError += OnBatchEncoderError;
      m_HDX4MediaConverter.OnProgress += OnBatchEncoderProgress;
      m_HDX4MediaConverter.OnStart += OnBatchEncoderStart;
      m_HDX4MediaConverter.OnStop += OnBatchEncoderStop;
    }

    public void AddVideoFile(ucVideoList ctrl, string inputfile, string filename, string outputpath, string fileextension, string profilestring, double cutstart, double cutstop)
    {
      CHDX4MediaConverterJobImpl job;

      m_ctrlVideoList = ctrl;

      // outputpath is joined without a separator, so it must already end with one.
      string sOutputFile = outputpath + filename + ".devicepreset." + fileextension;
      FileInfo fileInfo = new FileInfo(sOutputFile);
      int iIndex = 0;
      // Appends a rising index until the name is free: if clip.devicepreset.mp4 exists,
      // clip_1.devicepreset.mp4 is tried next.
      while (fileInfo.Exists)
      {
        iIndex++;
        sOutputFile = outputpath + filename + "_" + iIndex + ".devicepreset." + fileextension;
        fileInfo = new FileInfo(sOutputFile);
      }

      job = new CHDX4MediaConverterJobImplClass();

      job.SetProfile(profilestring);

      // A start of 0 and an end of -1 mean the whole file; a cut is used only when cutstop is
      // positive and greater than cutstart, so a 10 to 5 range falls back to the whole file.
      double ds = 0;
      double de = -1;
      if (cutstop > 0)
      {
        if (cutstop - cutstart > 0)
        {
          ds = cutstart;
          de = cutstop;
        }
      }
      job.CreateFileJob(sOutputFile, inputfile, ds, de);

      job.AddVideoStream(0, 0);
      job.AddAudioStream(0, 0);

      // Any failure here is swallowed, so the caller is not told when a job is not queued.
      try
      {
        m_HDX4MediaConverter.AddJob(job);
      }
      catch
      {
      }
    }

    public void AddAudioFile(ucVideoList ctrl, string inputfile, string filename, string outputpath, string fileextension, string profilestring, double cutstart, double cutstop)
    {
      CHDX4MediaConverterJobImpl job;

      m_ctrlVideoList = ctrl;

      // The directory separator comes from Path.Combine, and EMPath.GetUniqueFilePath handles the
      // name-collision case.
      string sOutputFile = Path.Combine(outputpath, filename + ".devicepreset." + fileextension);
      sOutputFile = EMPath.GetUniqueFilePath(sOutputFile);

      job = new CHDX4MediaConverterJobImplClass();

      job.SetProfile(profilestring);

      double ds = 0;
      double de = -1;
      if (cutstop > 0)
      {
        if (cutstop - cutstart > 0)
        {
          ds = cutstart;
          de = cutstop;
        }
      }
      job.CreateFileJob(sOutputFile, inputfile, ds, de);

      // Only an audio stream is mapped, unlike the video path.
      job.AddAudioStream(0, 0);

      try
      {
        m_HDX4MediaConverter.AddJob(job);
      }
      catch
      {
        return;
      }
    }

    public bool bAbortConvert;
    public bool bErrorConvert;
    public String sCurrentInputFile;
    public int iCurrentConvertIndex;

    public void Run()
    {
      // Both flags are cleared on each run; an exception from EncRun sets only bErrorConvert.
      bAbortConvert = false;
      bErrorConvert = false;

      try
      {
        m_HDX4MediaConverter.EncRun();
      }
      catch
      {
        bErrorConvert = true;
        return;
      }
    }

    public void Abort()
    {
      // Set before EncStop, so the flag stays set even if stopping throws.
      bAbortConvert = true;

      try
      {
        m_HDX4MediaConverter.EncStop();
      }
      catch
      {
        return;
      }
    }

    public void OnBatchEncoderError(int hrCode, System.String strDescription)
    {
    }

    public void OnBatchEncoderStart()
    {

    }

    public void OnBatchEncoderProgress(int iProgress, string strOutputFile)
    {
      m_ctrlVideoList.OnConvertProgress(iProgress, strOutputFile);
    }

    public void OnBatchEncoderStop(int hrCode)
    {
      m_ctrlVideoList.OnConvertStop(hrCode);
    }
  }
}
