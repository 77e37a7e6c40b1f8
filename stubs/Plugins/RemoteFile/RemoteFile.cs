// Stand-in for the RemoteFile downloader: the type only (A22_ChapterSelectScript declares a field of it).
public class RemoteFile
{
}
