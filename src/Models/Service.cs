/*
 * Holds a computer's scheduler executable path; CbbPath swaps that file name for cbb.exe.
 */
namespace CysaVex.Models
{
    public class Service
    {
        public const string Name = "Cloud.Backup.Scheduler.exe";
        public int ComputerID { get; set; }
        public string FullName { get; set; }
        public string CbbPath => FullName.Replace(Name, "cbb.exe");
    }
}
