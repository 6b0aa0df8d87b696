/*
 * Downloads the resource at StrUrl into StrFileName, replacing any existing file, and reports
 * progress through public fields. DownAd stores the response length in lDownloadFile, then copies
 * the body in 512-byte chunks and sets lCurrentPost to the bytes written so far.
 */
using System;
namespace getad {
public class Getad {
  public String StrUrl;
  public String StrFileName;
  public Int64 lStartPost=0;
  public Int64 lCurrentPost=0;
  public Int64 lDownloadFile=0;
  public void DownAd() {
    System.Net.HttpWebRequest Myrq=(System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(StrUrl);
    System.IO.FileStream MyFileStream=null;
    try {
      lDownloadFile=Myrq.GetResponse().ContentLength;
      using System.IO.Stream MyStream=Myrq.GetResponse().GetResponseStream();
      // A length of zero or less, including an unknown length, skips the download and leaves any
      // existing file untouched.
      if(lDownloadFile>(Int64)0) {
        if(System.IO.File.Exists(StrFileName)) {
          System.IO.File.Delete(StrFileName);
          MyFileStream = new System.IO.FileStream(StrFileName,System.IO.FileMode.Create);
          lStartPost=0;
        }
        else {
          MyFileStream = new System.IO.FileStream(StrFileName,System.IO.FileMode.Create);
          lStartPost=0;
        }
        Byte[] btContent = new Byte[512];
        int intSize=MyStream.Read(btContent,0,512);
        while(intSize>0) {
          MyFileStream.Write(btContent,0,intSize);
          intSize=MyStream.Read(btContent,0,512);
          lCurrentPost=MyFileStream.Length;
        }
        MyFileStream.Close();
        MyStream.Close();
      }
    }
    catch {
      // Closes the partially written file before rethrowing, so the file stays on disk with
      // whatever bytes were copied.
      if(MyFileStream!=null) MyFileStream.Close();
      throw;
    }
  }
}
}
