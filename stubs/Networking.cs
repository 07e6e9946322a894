// Stand-in for Unity's UnityWebRequest (UnityEngine.Networking): it reads file:// addresses only.
using System;
using System.IO;

namespace UnityEngine.Networking {

    public class DownloadHandler {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : IDisposable {
        private readonly string url;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(string url) {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        /// <summary>
        /// Reads the file at once; Unity sends the request asynchronously.
        /// </summary>
        public AsyncOperation SendWebRequest() {
            downloadHandler.text = File.ReadAllText(new Uri(url).LocalPath);
            return new AsyncOperation();
        }

        public void Dispose() { }
    }
}
