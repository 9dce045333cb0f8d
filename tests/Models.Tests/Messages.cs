using System;
using System.Collections.Generic;
using ZentaLor.Messaging;

namespace ZentaLor.Models.Tests
{
    /// <summary>
    /// The texts MessageViewer raises while it is alive. Tests that use it, or change Globals or
    /// MachineSettings, are in the collection "Messages" so that they do not run side by side.
    /// </summary>
    internal sealed class Messages : IDisposable
    {
        public List<string> Texts { get; } = new List<string>();
        public List<Exception> Exceptions { get; } = new List<Exception>();

        public Messages()
        {
            MessageViewer.MessageRaised += Record;
        }

        private void Record(string code, string text, Exception exception)
        {
            Texts.Add(text);
            if (exception != null)
                Exceptions.Add(exception);
        }

        public void Dispose()
        {
            MessageViewer.MessageRaised -= Record;
        }
    }
}
