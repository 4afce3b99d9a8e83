// Stand-in for the Unity engine: UnityEngine.Windows.Speech, the keyword recognizer. No microphone
// is heard here: the host says a phrase (UnityEngine.StandIn.Host) and every running recognizer
// listening for it raises OnPhraseRecognized. Host.Reset stops all recognizers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Windows.Speech
{
    public enum ConfidenceLevel { High, Medium, Low, Rejected }

    public struct PhraseRecognizedEventArgs
    {
        public readonly string text;

        internal PhraseRecognizedEventArgs(string text) => this.text = text;
    }

    public abstract class PhraseRecognizer
    {
        public delegate void PhraseRecognizedDelegate(PhraseRecognizedEventArgs args);

        internal static readonly List<PhraseRecognizer> running = new List<PhraseRecognizer>();

        static PhraseRecognizer() => Engine.onReset.Add(() => running.Clear());

        public event PhraseRecognizedDelegate OnPhraseRecognized;

        public bool IsRunning => running.Contains(this);

        public void Start()
        {
            if (!IsRunning) running.Add(this);
        }

        public void Stop() => running.Remove(this);

        internal abstract string Match(string phrase);

        internal void Raise(string text)
        {
            try
            {
                OnPhraseRecognized?.Invoke(new PhraseRecognizedEventArgs(text));
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public sealed class KeywordRecognizer : PhraseRecognizer
    {
        readonly string[] keywords;
        internal readonly ConfidenceLevel minimumConfidence;

        public KeywordRecognizer(string[] keywords, ConfidenceLevel minimumConfidence)
        {
            if (keywords == null || keywords.Length == 0) throw new ArgumentException("At least one keyword must be specified.", nameof(keywords));
            this.keywords = keywords.ToArray();
            this.minimumConfidence = minimumConfidence;
        }

        internal override string Match(string phrase)
            => keywords.FirstOrDefault(k => string.Equals(k.Trim(), phrase?.Trim(), StringComparison.OrdinalIgnoreCase));

        // The player says a phrase: each running recognizer with it among its keywords hears it.
        internal static void Hear(string phrase)
        {
            foreach (PhraseRecognizer r in running.ToArray())
            {
                string keyword = r.Match(phrase);
                if (keyword != null && r.IsRunning) r.Raise(keyword);
            }
        }
    }
}
