/*
 * Keeps a prefData as a binary file in per-user isolated storage, written and read field by field
 * like myStorage keeps its files. A missing or unreadable file loads with fileExists false.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace fenlafen
{
    public class prefStorage
    {
        /// <summary>
        /// Reads the fields in exactly the order and binary types SavePrefs writes them, so a
        /// change to either method must be made in both. The file is 35 bytes: two 1-byte bools,
        /// four 4-byte floats, three 4-byte ints and five single bytes.
        /// </summary>
        public prefData LoadPrefs(string filename)
        {
            prefData pd = new prefData();
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // With no file, the returned prefData has every field at its default: zero
                    // numbers and false flags.
                    if (!isoStore.FileExists(filename))
                        return pd;

                    using (BinaryReader br = new BinaryReader(isoStore.OpenFile(filename, FileMode.Open)))
                    {
                        // This flag is whatever was stored, and SavePrefs always stores true.
                        pd.fileExists = br.ReadBoolean();
                        pd.ev = br.ReadSingle();
                        pd.df = br.ReadInt32();
                        pd.siders = br.ReadSingle();
                        pd.topper = br.ReadSingle();
                        pd.bottomer = br.ReadSingle();
                        pd.lev = br.ReadInt32();
                        pd.sensitivity = br.ReadByte();
                        pd.rumble = br.ReadByte();
                        pd.inverty = br.ReadByte();
                        pd.brightness = br.ReadByte();
                        pd.contrast = br.ReadByte();
                        pd.curlevel = br.ReadInt32();
                        pd.bonus = br.ReadBoolean();
                    }
                }
                return pd;
            }
            catch
            {
                // Any failure, such as a file shorter than 35 bytes, discards the fields already
                // read and returns all defaults.
                return new prefData();
            }
        }

        public void SavePrefs(prefData pd, string filename)
        {
            try
            {
                using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // FileMode.Create replaces an existing file, so each save holds only the
                    // latest values.
                    using (BinaryWriter bw = new BinaryWriter(isoStore.OpenFile(filename, FileMode.Create)))
                    {
                        // Written as true whatever pd.fileExists holds, so a saved file always
                        // loads as existing.
                        bw.Write(true);//fileexistsflag
                        bw.Write(pd.ev);
                        bw.Write(pd.df);
                        bw.Write(pd.siders);
                        bw.Write(pd.topper);
                        bw.Write(pd.bottomer);
                        bw.Write(pd.lev);
                        bw.Write(pd.sensitivity);
                        bw.Write(pd.rumble);
                        bw.Write(pd.inverty);
                        bw.Write(pd.brightness);
                        bw.Write(pd.contrast);
                        bw.Write(pd.curlevel);
                        bw.Write(pd.bonus);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Has no try/catch, unlike loading and saving, so a storage error here reaches the caller.
        /// </summary>
        public void deletePrefs(string filename)
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file is left alone, so deleting twice does nothing the second time.
                if (isoStore.FileExists(filename))
                    isoStore.DeleteFile(filename);
            }
        }
    }
}
