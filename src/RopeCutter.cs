using UnityEngine;

public class RopeCutter : MonoBehaviour {

    //ропа як користувацький об'єкт має мати тег "Rope" та використовувати сенд-месседж Activate, якщо містить об'єкти, що здійснюють функцію Fail

	void OnCollisionEnter2D(Collision2D col)
    {
        // Only a segment tagged "Rope" is cut. Disabling its joint detaches it, then the parent
        // Rope receives Activate.
        if (col.gameObject.tag == "Rope")
        { 
            col.gameObject.GetComponent<DistanceJoint2D>().enabled = false;
            col.transform.parent.SendMessage("Activate");
        }
    }
}
