// Stand-ins for the DOTween, A* Pathfinding and Airpush plug-ins: the scripts import these namespaces
// and call nothing in them, so each is empty.
namespace DG.Tweening
{
}

namespace Pathfinding
{
}

namespace AirpushSDKManager
{
}
