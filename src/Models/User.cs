namespace CysaVex.Models
{
    /// <summary>
    /// A user of the backup service account.
    /// </summary>
    public class User
    {
        public string Email { get; set; }
    }
}
