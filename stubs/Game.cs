// Stand-in for the game's classes, which can't be had here: only the members that the code calls.
// The bees' own AI stays empty: the host sets their target and search.
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.AI;

public class PlayerControllerB : MonoBehaviour
{
}

public class AISearchRoutine
{
    public bool inProgress;
}

public class EnemyAI : MonoBehaviour
{
    public bool isEnemyDead;
    public PlayerControllerB targetPlayer;
    public bool movingTowardsTargetPlayer;
    public AISearchRoutine searchForPlayers;
    public Vector3 destination;

    public virtual void Start()
    {
    }

    public virtual void DoAIInterval()
    {
    }

    public void StopSearch(AISearchRoutine routine, bool clear) => routine.inProgress = false;

    public void SetDestinationToPosition(Vector3 position, bool checkForPath) => destination = position;
}

public class ButlerBeesEnemyAI : EnemyAI
{
    // Not inlined, so the patches run on every call.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Start()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void DoAIInterval()
    {
    }
}

public class StartOfRound
{
    public static StartOfRound Instance;
    public bool allPlayersDead;
}

public class RoundManager
{
    public static RoundManager Instance;
    public NavMeshHit navHit;

    // With no navigation mesh here, any point on the ground within radius will do.
    public Vector3 GetRandomNavMeshPositionInRadius(Vector3 pos, float radius, NavMeshHit navHit)
    {
        float angle = Random.Range(0f, 2f * System.MathF.PI), distance = Random.Range(0f, radius);
        return new Vector3(pos.x + distance * System.MathF.Cos(angle), pos.y, pos.z + distance * System.MathF.Sin(angle));
    }
}
