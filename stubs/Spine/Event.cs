// Stand-in for the Spine runtime's Event (a key fired by an animation), named by the project's Timeline; the stand-in animations have no keys.
namespace Spine
{
    public class Event
    {
    }
}
