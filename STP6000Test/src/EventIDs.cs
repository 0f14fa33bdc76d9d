namespace VelmeTro.Embedded
{
    /// <summary>
    /// Codes of the events the service mode listens to: the command strings that
    /// ConnectionServiceMode.ConfigureButtons and ConfigureDecoders give the function keys
    /// ("$10000 n", "$11000 n") and the hand-wheels ("$2n000 steps").
    /// </summary>
    public enum EventIDs
    {
        KeyPressedF1 = 10000,
        KeyReleasedF1 = 11000,
        XStepStart = 20000,
        YStepStart = 21000,
        ZFineStepStart = 22000,
        ZCoarseStepStart = 23000
    }
}
