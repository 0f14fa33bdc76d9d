namespace VelmeTro.WinCE.HelperClasses
{
    /// <summary>
    /// User level definition
    /// </summary>
    public enum TCPUserLevel
    {
        /// <summary>
        /// Members take values 0 to 3 in declaration order, so inserting one renumbers those after
        /// it.
        /// </summary>
        Guest,
        User,
        Admin,
        Service
    }
}
