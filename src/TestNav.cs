/*
 * Moves this object's NavMeshAgent toward the object tagged Player on every frame. If the agent
 * rejects that destination, it falls back to the surface point under the mouse. Awake caches the
 * agent before Start finds the target, and Update needs both.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestNav : MonoBehaviour
{

    public Transform TargetObject;

    private NavMeshAgent agent;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }
    void Start()
    {
        TargetObject = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
        }
        print("无目的行走");
        SetTag(TargetObject.localPosition);


    }

    void SetDestinationToMousePosition()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // With no hit, the agent keeps its previous destination.
        if (Physics.Raycast(ray, out hit))
        {
            agent.SetDestination(hit.point);
        }


    }


    public void SetTag(Vector3 destination)
    {

        // SetDestination returns false when the agent cannot take the request, for example when it
        // is not on a NavMesh; only then is the mouse raycast tried.
        if (agent.SetDestination(destination))
        {
            print("11111111111");
        }
        else
        {
            print("12222222222");
            SetDestinationToMousePosition();
        }

    }










}
