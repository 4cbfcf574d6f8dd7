using System.Collections.Generic;

namespace fenlafen
{
    //! one file of myStorage: a board (blockarray and title) or a list of file names
    public struct fileData
    {
        public List<string> files;
        public bool fileExists;
        public float fileVersion;
        public int[] blockarray;
        public string title;
    }
}
