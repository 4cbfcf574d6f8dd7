/*
 * Reads and writes per-user isolated storage files in two binary layouts that share a header of a
 * bool flag and a float version. A level holds 45×15 Int32 cells followed by a title string, and a
 * file list holds strings up to the end of the stream. Every public method except purgeData
 * catches all failures and reports them only through status, which each call clears first. Callers
 * therefore check status after a call instead of catching exceptions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.IO.IsolatedStorage;
 
namespace fenlafen
{
    public class myStorage
    {
        // storage status message
        public string status = "";
        public fileData LoadLevel(string filename)
        {
            status = "";
            fileData fd = new fileData();
            fd.files = new List<string>();
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    fd.fileExists = false;

                    // Prefills all 675 cells with 15. A missing file therefore returns a full grid
                    // of 15s with fileExists false, and a read that fails partway leaves 15 in the
                    // cells not yet read.
                    fd.blockarray = new int[45*15];
                    for (int x = 0; x < fd.blockarray.Length; x++)
                    {
                        fd.blockarray[x] = 15;
                    }
                    if (!isoStore.FileExists(filename)) 
                    {
                        status = "nofile";
                        return fd; 
                    }
        
                    using (BinaryReader br = new BinaryReader(isoStore.OpenFile(filename, FileMode.Open)))
                    {
                        // Reads the fields in exactly the order SaveLevel writes them; a file
                        // holding fewer than 675 cells throws at the end of the stream and lands
                        // in the catch.
                        fd.fileExists = br.ReadBoolean();
                        fd.fileVersion = br.ReadSingle();

                        for (int x = 0; x < fd.blockarray.Length; x++)
                        {
                            fd.blockarray[x] = br.ReadInt32();
                        }
                        fd.title   = br.ReadString();

                        br.Close();
                    }
                       
                    return fd;
                }
            }
            catch
            {
                status = "Error Loading\n"; 
                return fd;
            }
            
        }//load

        public void SaveLevel(fileData sg, string filename)
        {
            status = "";
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (BinaryWriter bw = new BinaryWriter(isoStore.OpenFile(filename, FileMode.Create)))
                    {

                        // The flag is always written as true, so a loaded level reports fileExists
                        // only when its file was found and read.
                        bw.Write(true);//fileexistsflag
                        bw.Write(sg.fileVersion);

                        // The cell count comes from the array itself, so only a 675-cell array
                        // reads back in the layout LoadLevel expects.
                        for (int x = 0; x < sg.blockarray.Length; x++)
                        {
                            bw.Write(sg.blockarray[x]);
                        }
                        bw.Write(sg.title);

                        bw.Close();
                    }
                }
            }
            catch
            {
                status = "Error Saving\n";
            }
        }

        public void deleteLevel(string filename)
        {
            status = "";
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // A failure, such as a missing file, is caught and reported in status along
                    // with the file name.
                    isoStore.DeleteFile(filename);
                }
            }
            catch
            {
                status = "Error Deleting " + filename + "\n";
            }
        }

        public void purgeData()
        {
            // Opens "downloadedMAPS" outside any try block, so a missing file or a read error
            // reaches the caller. After skipping the header, it joins every stored string into a
            // local text.
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string fn = "";
               
                string[] fileNames = isoStore.GetFileNames();

                using (BinaryReader br = new BinaryReader(isoStore.OpenFile("downloadedMAPS", FileMode.Open)))
                {
                    br.ReadBoolean();
                    br.ReadSingle();

                    fn = "";

                    while (br.PeekChar() != -1)
                    {
                        fn = fn + " " + br.ReadString();
                    }
                    br.Close();


                }
            }
        }



        // FILE LIST handling
        public fileData LoadFileList(string filename)
        {
            status = "";
            fileData fd = new fileData();
            fd.files = new List<string>();
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    fd.fileExists = false;
                    if (!isoStore.FileExists(filename))
                    {
                        status = "nofile";
                        return fd;
                    }

                    using (BinaryReader br = new BinaryReader(isoStore.OpenFile(filename, FileMode.Open)))
                    {
                        fd.fileExists = br.ReadBoolean();
                        fd.fileVersion = br.ReadSingle();                 

                        // Lists carry no count, so reading continues until PeekChar reports the
                        // end of the stream with -1.
                        while (br.PeekChar() != -1)
                        {
                            fd.files.Add(br.ReadString());
                        }

                        br.Close();
                    }

                    return fd;
                }
            }
            catch
            {
                status = "Error Loading\n";
                return fd;
            }

        }//load

        public void SaveFileList(fileData sg, string filename)
        {
            status = "";
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (BinaryWriter bw = new BinaryWriter(isoStore.OpenFile(filename, FileMode.Create)))
                    {

                        bw.Write(true);//fileexistsflag
                        bw.Write(sg.fileVersion);

                        // Writes each name in order with no count or terminator, so LoadFileList
                        // relies on the stream end to stop.
                        for (int x = 0; x < sg.files.Count; x++)
                        {
                            bw.Write(sg.files[x]);
                        } 

                        bw.Close();
                    }
                }
            }
            catch
            {
                status = "Error Saving\n";
            }
        }
       
    }//class
}//space
