/*
 * Loops this object's NavMeshAgent through the Targets waypoints with the run animation while the
 * game has started and chk is false, and otherwise halts it by setting its speed to zero.
 */
using UnityEngine;

public class StagRun : MonoBehaviour
{
    NavMeshAgent agent;
    Animation anim;
    public GameObject[] Targets;
    public float speed = 8.0f;
    public bool chk=false;
    int counter;

    void Start()
    {
        chk = false;
        anim = gameObject.GetComponent<Animation>();
        agent = gameObject.GetComponent<NavMeshAgent>();
       
    }

    void Update()
    {
      if(UIScript.isGameStart && chk==false)
      {
          // A waypoint counts as reached within 5 units; with three targets the counter goes 0, 1,
          // 2, then wraps back to 0.
          if(Vector3.Distance(gameObject.transform.position,Targets[counter].transform.position) < 5.0f)
          {
              counter++;
          }

          if(counter == Targets.Length)
          {
              counter = 0;
          }
        anim.Play("run");
        agent.destination = Targets[counter].transform.position;
        agent.speed =speed;
      }
      else
      {
       
          agent.speed = 0f;
       
      }
    }
}
