using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RadioRecorderTests
{
  /// <summary>
  /// Reaches the forms' private members, answers their modal windows, and makes test files.
  /// </summary>
  internal static class Ui
  {
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Get<T>(object o, string name)
    {
      for (Type type = o.GetType(); type != null; type = type.BaseType)
      {
        FieldInfo field = type.GetField(name, Members);
        if (field != null) return (T)field.GetValue(o);
      }
      throw new MissingFieldException(o.GetType().Name, name);
    }

    /// <summary>Calls an event handler of the form as its control would.</summary>
    public static void Raise(object o, string handler)
    {
      o.GetType().GetMethod(handler, Members).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    public static object Call(object o, string method, params object[] args)
    {
      return o.GetType().GetMethod(method, Members).Invoke(o, args);
    }

    /// <summary>
    /// Runs the action while each modal window that opens is handed to answer, once.
    /// </summary>
    public static void Modal(Action action, Action<Form> answer)
    {
      HashSet<Form> seen = new HashSet<Form>();
      Timer timer = new Timer();
      timer.Interval = 100;
      timer.Tick += delegate
      {
        foreach (Form form in new List<Form>(EnumerateForms()))
        {
          if (form.Modal && form.Visible && seen.Add(form)) answer(form);
        }
      };
      timer.Start();
      try { action(); }
      finally { timer.Dispose(); }
    }

    private static IEnumerable<Form> EnumerateForms()
    {
      foreach (Form form in Application.OpenForms) yield return form;
    }

    /// <summary>
    /// Runs the action answering the message boxes with the results in turn, the last one for
    /// the rest; returns their texts.
    /// </summary>
    public static List<string> Answer(Action action, params DialogResult[] results)
    {
      List<string> texts = new List<string>();
      Modal(action, delegate(Form form)
      {
        texts.Add(Get<string>(form, "msgbox_text"));
        form.DialogResult = results[Math.Min(texts.Count, results.Length) - 1];
      });
      return texts;
    }

    /// <summary>
    /// Runs the program's message loop on a thread of its own with the form as its main window,
    /// and the steps once the form is shown: the quit message that Application.Exit posts then
    /// ends that loop alone.
    /// </summary>
    public static void Run(Func<Form> create, Action<Form> steps)
    {
      Exception failure = null;
      System.Threading.Thread thread = new System.Threading.Thread(delegate()
      {
        Form form = create();
        form.Shown += delegate
        {
          try { steps(form); }
          catch (Exception e) { failure = e; }
          if (form.Visible) form.Dispose();
        };
        Application.Run(form);
      });
      thread.SetApartmentState(System.Threading.ApartmentState.STA);
      thread.Start();
      thread.Join();
      if (failure != null) throw new Exception("failed in the form's own loop", failure);
    }

    /// <summary>A new empty working folder, which recinfo.xml and configure.xml go to.</summary>
    public static string WorkFolder()
    {
      string folder = Path.Combine(Path.GetTempPath(), "radiorecorder-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(folder);
      Environment.CurrentDirectory = folder;
      return folder;
    }

    /// <summary>A 44.1 kHz 16-bit stereo PCM WAV of a 440 Hz tone.</summary>
    public static string ToneWav(string folder, string name, double seconds)
    {
      string path = Path.Combine(folder, name);
      int samples = (int)(44100 * seconds);
      using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
      {
        writer.Write("RIFF".ToCharArray()); writer.Write(36 + samples * 4); writer.Write("WAVE".ToCharArray());
        writer.Write("fmt ".ToCharArray()); writer.Write(16); writer.Write((short)1); writer.Write((short)2);
        writer.Write(44100); writer.Write(44100 * 4); writer.Write((short)4); writer.Write((short)16);
        writer.Write("data".ToCharArray()); writer.Write(samples * 4);
        for (int i = 0; i < samples; i++)
        {
          short value = (short)(16000 * Math.Sin(2 * Math.PI * 440 * i / 44100));
          writer.Write(value); writer.Write(value);
        }
      }
      return path;
    }

    /// <summary>Pumps the window messages for the given time.</summary>
    public static void Wait(int milliseconds)
    {
      DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
      while (DateTime.Now < end)
      {
        Application.DoEvents();
        System.Threading.Thread.Sleep(20);
      }
    }
  }
}
