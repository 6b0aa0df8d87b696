/*
 * Checks Getad.DownAd against a one-shot local HttpListener that sends a chosen status and body. A
 * nonzero cut declares more bytes than are sent and aborts the response, which breaks the transfer
 * partway through. Each test writes to a random file name in the current directory.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;
public class GetadTests {
  // Serves one response on 127.0.0.1 and runs DownAd() on it.
  static getad.Getad Run(string file, int status, byte[] body, int cut = 0) {
    string url = "http://127.0.0.1:" + new Random().Next(20000, 60000) + "/";
    var listener = new HttpListener();
    listener.Prefixes.Add(url);
    listener.Start();
    var serve = Task.Run(() => {
      var res = listener.GetContext().Response;
      res.StatusCode = status;
      res.ContentLength64 = body.Length + cut;
      res.OutputStream.Write(body);
      if (cut == 0) res.Close(); else res.Abort();
    });
    var g = new getad.Getad { StrUrl = url, StrFileName = file };
    g.DownAd();
    serve.Wait();
    listener.Stop();
    return g;
  }

  [Fact]
  public void ReplacesFile() {
    string file = Path.GetRandomFileName();
    File.WriteAllText(file, "old text");
    var body = new byte[700];
    new Random().NextBytes(body);
    var g = Run(file, 200, body);
    Assert.Equal(body, File.ReadAllBytes(file));
    Assert.Equal(700, g.lDownloadFile);
    Assert.Equal(700, g.lCurrentPost);
  }

  [Fact]
  public void EmptyOrFailedLeavesFile() {
    string file = Path.GetRandomFileName();
    // A 200 response with an empty body must not create the file.
    Run(file, 200, new byte[0]);
    Assert.False(File.Exists(file));
    File.WriteAllText(file, "keep");
    // A 404 makes DownAd throw WebException, and the existing file stays unchanged.
    Assert.Throws<WebException>(() => Run(file, 404, new byte[1]));
    Assert.Equal("keep", File.ReadAllText(file));
  }

  [Fact]
  public void BrokenDownloadThrowsAndKeepsWhatArrived() {
    string file = Path.GetRandomFileName();
    Assert.ThrowsAny<IOException>(() => Run(file, 200, new byte[600], 100));
    // The server sent 600 of a declared 700 bytes, and those 600 bytes stay on disk.
    Assert.Equal(600, new FileInfo(file).Length);
  }
}
