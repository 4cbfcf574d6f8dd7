namespace fenlafen
{
    //! where a screen stands in its transition on or off
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
