/*
 * Access levels numbered 0 to 3, rising from Guest to Service.
 */
namespace VelmeTro.WinCE.HelperClasses
{
    public enum TCPUserLevel
    {
        Guest           = 0,
        User            = 1,
        Admin           = 2,
        Service         = 3
    }
}
