/*
 * Static helpers for sizes and new names: DirSize totals a folder tree, IsNumber tests for digits
 * only, and GetNewName, GetNewFileName, GetNewFileNameEx and GetNewDirectoryName make a fresh name
 * by adding or bumping a trailing "_N" counter. The file and directory variants split a path into
 * folder, base name and extension, pass the base name through the counter rule and rebuild the
 * path. HardDiscWrapper uses GetNewFileName to retry a copy under a new name.
 */
using System;
using System.IO;

namespace IXVEVO.CUE.Gallery.BurnWrapper
{
    public class Helper
    {
        /// <summary>
        /// Sums file lengths recursively. Each file, subfolder and listing has its own catch, so
        /// unreadable parts count as 0 and the result can be a partial total instead of an error.
        /// </summary>
        public static long DirSize(DirectoryInfo d)
        {
            long Size = 0;
            try
            {

                // Add file sizes.
                System.IO.FileInfo[] fis = d.GetFiles();
                foreach (System.IO.FileInfo fi in fis)
                {
                    try
                    {
                        Size += fi.Length;
                    }
                    catch(Exception)
                    {
                    }
                }
                // Add subdirectory sizes.
                System.IO.DirectoryInfo[] dis = d.GetDirectories();
                foreach (System.IO.DirectoryInfo di in dis)
                {
                    try
                    {
                        Size += DirSize(di);   
                    }
                    catch(Exception)
                    {

                    }
                }
            }
            catch(Exception)
            {
            }
            return Size;
        }
        /// <summary>
        /// True only when every character is an ASCII digit; an empty string also returns true.
        /// Callers here pass a single character.
        /// </summary>
        public static bool IsNumber(String number)
        {
            for (int i = 0; i < number.Length; i++)
            {
                if (number[i] != '0' & number[i] != '1' & number[i] != '2' & number[i] != '3' & number[i] != '4' & number[i] != '5' & number[i] != '6' & number[i] != '7' & number[i] != '8' & number[i] != '9')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same counter rule as GetNewFileName, written inline. A folder of "\" is dropped and a
        /// missing folder becomes ".", so "a.txt" gives ".\a_2.txt"; any failure returns the path
        /// unchanged.
        /// </summary>
        public static string GetNewFileNameEx(String path)
        {
            if (path == null) return "";

            string strRetFileName = path;
            try
            {
                String chrFileName = Path.GetFileName(path);
                String chrExtName = Path.GetExtension(path);
                String chrFileNameWithoutExt = chrFileName.Substring(0, chrFileName.Length - chrExtName.Length);
                String chrDirName = Path.GetDirectoryName(path);
                if (chrDirName == Path.DirectorySeparatorChar.ToString())
                    chrDirName = "";
                else if (chrDirName.Length == 0)
                    chrDirName = ".";
                else
                    chrDirName = chrDirName.TrimEnd(Path.DirectorySeparatorChar);

                if (IsNumber(chrFileNameWithoutExt[chrFileNameWithoutExt.Length - 1].ToString()) == false)
                {
                    chrFileNameWithoutExt += "_2";
                    strRetFileName = chrDirName + Path.DirectorySeparatorChar + chrFileNameWithoutExt + chrExtName;
                }
                else
                {
                    try
                    {
                        int unScorePos = chrFileNameWithoutExt.LastIndexOf("_");
                        int nStrLen = chrFileNameWithoutExt.Length;
                        string strLastNum = chrFileNameWithoutExt.Substring((unScorePos + 1), (nStrLen - unScorePos - 1));

                        int nNextNum = Convert.ToInt16(strLastNum, 10);
                        nNextNum = nNextNum + 1;
                        if (nNextNum == 1)
                            nNextNum = 2;

                        string strNext = chrFileNameWithoutExt.Substring(0, unScorePos);
                        strRetFileName = chrDirName + Path.DirectorySeparatorChar + strNext + "_" + nNextNum.ToString() + chrExtName;
                    }
                    catch (Exception)
                    {
                        chrFileNameWithoutExt += "_2";
                        strRetFileName = chrDirName + Path.DirectorySeparatorChar + chrFileNameWithoutExt + chrExtName;
                    }

                }
            }
            catch
            {
                strRetFileName = path;
            }
            return strRetFileName;
        }
        // Increaments the File/Folder Name
        public static string GetNewFileName(String path)
        {

            if (path == null) return "";

            string strRetFileName = path;
            try
            {
                // "D:\pics\a_2.jpg" splits into "D:\pics", "a_2" and ".jpg" and becomes
                // "D:\pics\a_3.jpg". If splitting or renaming throws, as for an empty base name,
                // "_2" is appended to the whole path.
                String chrFileName = Path.GetFileName(path);
                String chrExtName = Path.GetExtension(path);
                String chrFileNameWithoutExt = chrFileName.Substring(0, chrFileName.Length - chrExtName.Length);
                String chrDirName = Path.GetDirectoryName(path);
                if (chrDirName == Path.DirectorySeparatorChar.ToString())
                    chrDirName = "";
                else if (chrDirName.Length == 0)
                    chrDirName = ".";
                else
                    chrDirName = chrDirName.TrimEnd(Path.DirectorySeparatorChar);

                chrFileNameWithoutExt = GetNewName(chrFileNameWithoutExt);
                strRetFileName = chrDirName + Path.DirectorySeparatorChar + chrFileNameWithoutExt + chrExtName;
            }
            catch
            {
                strRetFileName = strRetFileName + "_2";
            }
            return strRetFileName;
        }
        /// <summary>
        /// A name not ending in a digit gets "_2", so "photo" becomes "photo_2". Otherwise the text
        /// after the last "_" is parsed and increased: "photo_2" becomes "photo_3", and "photo_0"
        /// becomes "photo_2" because 1 is skipped. If that text is not a 16-bit number, as in
        /// "img5" or "a_99999", "_2" is appended instead. An empty name throws.
        /// </summary>
        public static string GetNewName(String name)
        {
            if (name == null) return "";

            string strRetName = name;
            if (IsNumber(name[name.Length - 1].ToString()) == false)
            {
                strRetName = name + "_2";
            }
            else
            {
                try
                {
                    int unScorePos = name.LastIndexOf("_");
                    int nStrLen = name.Length;
                    string strLastNum = name.Substring((unScorePos + 1), (nStrLen - unScorePos - 1));

                    int nNextNum = Convert.ToInt16(strLastNum, 10);
                    nNextNum = nNextNum + 1;
                    if (nNextNum == 1)
                        nNextNum = 2;

                    string strNext = name.Substring(0, unScorePos);
                    strRetName = strNext + "_" + nNextNum.ToString();
                }
                catch (Exception)
                {
                    strRetName = name + "_2";
                }
            }
            return strRetName;
        }


        /// <summary>
        /// A root path such as "D:\" is returned as is; otherwise only the last segment is renamed,
        /// e.g. "D:\out\set" becomes "D:\out\set_2", and any exception returns the path unchanged.
        /// </summary>
        public static string GetNewDirectoryName(String path)
        {
            string strRetPath = path;
            string strNewDirName;
            try
            {
                if (Path.GetPathRoot(path) == path)
                {
                    return path;
                }
                int nLastDelimiterPos = path.LastIndexOf(Path.DirectorySeparatorChar);
                string strDirName = path.Substring((nLastDelimiterPos + 1), (path.Length - nLastDelimiterPos - 1));
                strRetPath = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                strNewDirName = GetNewName(strDirName);

            }
            catch
            {
                return path;

            }

            return strRetPath + Path.DirectorySeparatorChar + strNewDirName;
        }
    }
}
