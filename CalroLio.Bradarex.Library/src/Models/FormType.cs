/*
 * Which form to download: nickname change, password change or registration.
 */
namespace CalroLio.Bradarex.Library.Models
{
    public enum FormType
    {
        ChangeNickname,
        ChangePassword,
        Registration
    }
}
