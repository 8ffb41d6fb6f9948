using UnityEngine;

public class NavMeshScript : MonoBehaviour
{
    public GameObject tar;
    private NavMeshAgent agent;

    bool checker;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().SetBool("run", true);
        agent = this.gameObject.GetComponent<NavMeshAgent>();

    }

    // Update is called once per frame
    void Update()
    {
        // Reset every frame so the agent keeps chasing a target that moves.
        agent.destination = tar.transform.position;
    }


}
