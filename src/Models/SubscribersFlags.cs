/*
 * Holds one flag telling whether a subscription to the registering worker exists.
 */
namespace CysaVex.Models
{
    public class SubscribersFlags
    {
        public bool isSubscribedToRegisteringWorker;
    }
}
