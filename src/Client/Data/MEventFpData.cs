/*
 * Holds one EventFpData value together with a single isGet flag.
 */
namespace Client.Data
{ 
    public class MEventFpData
    {
        public EventFpData mData;
        public bool isGet;
    }
}
