/*
 * Downloads the URL in args[0] to file args[1], then prints both counters.
 */
#:project ../src
var g = new getad.Getad { StrUrl = args[0], StrFileName = args[1] };
g.DownAd();
Console.WriteLine(g.lCurrentPost + "/" + g.lDownloadFile);
