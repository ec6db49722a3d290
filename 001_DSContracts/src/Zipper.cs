/*
 * Static wrappers around SharpZipLib's FastZip, for extracting an archive into a folder and for
 * zipping a folder, with each call filtered by a file pattern.
 */
using ICSharpCode.SharpZipLib.Zip;

namespace DS.Contracts
{
    public static class Zipper
    {
        public static void UnZipFiles(string source, string destination, string wildCard)
        {
            FastZip fz = new FastZip();
            fz.CreateEmptyDirectories = true;
            fz.ExtractZip(source, destination, wildCard);
        }
        public static void ZipFiles(string source, string destination, string wildCard, bool recursive)
        {
            FastZip fz = new FastZip();
            fz.CreateEmptyDirectories = true;
            // FastZip takes the archive path first, so destination is the zip file and source is
            // the folder to pack.
            fz.CreateZip(destination, source, recursive, wildCard);
        }
        public static void ZipFile(string source, string destination)
        {
            FastZip fz = new FastZip();
            // Packs only the top level of source, without the empty-directory option that the
            // other two methods set.
            fz.CreateZip(destination, source, false, "");
        }
    }
}
