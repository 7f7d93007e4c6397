using UnityEngine;

public class TestSweepTest : MonoBehaviour {
    public BoxCollider otherCollider;
    // Use this for initialization
    void Start () {
	
    }
	
    // Update is called once per frame
    void Update () {
        if(otherCollider.bounds.Intersects(gameObject.GetComponent<Collider>().bounds)) {
            Debug.Log("Hit Something  ");
        }
    }
}
