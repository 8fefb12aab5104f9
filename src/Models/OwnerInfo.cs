/*
 * Holds owner account fields (ID, login, password, company and product) and gives them a
 * multi-line text form.
 */
namespace CysaVex.Models
{
    /// <summary>
    /// Class for Parse from setMachineOwner
    /// </summary>
    public class OwnerInfo
    {
        public string OwnerId { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string Company { get; set; }

        public string Product { get; set; }

        public override string ToString()
        {
            // Joins the five fields as "Name: value" lines split by CRLF, with no break after the
            // last.
            return $"OwnerId: {OwnerId}\r\n" + $"Login: {Login}\r\n" + $"Password: {Password}\r\n" + $"Company: {Company}\r\n" + $"Product: {Product}";
        }
    }
}
