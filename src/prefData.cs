namespace fenlafen
{
    //! the settings and board progress that ScreenManager keeps between runs
    public struct prefData
    {
        public bool fileExists;
        public float ev;
        public int df;
        public float siders;
        public float topper;
        public float bottomer;
        public int lev;
        public byte sensitivity;
        public byte rumble;
        public byte inverty;
        public byte brightness;
        public byte contrast;
        public int curlevel;
        public bool bonus;
    }
}
