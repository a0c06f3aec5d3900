/*
 * Replaces the character with a ragdoll copy in the same pose. The ragdoll prefab is spawned at
 * the character's transform, each ragdoll bone takes the world position and rotation of the
 * character bone with the same name, and then the character object is deactivated.
 */
using UnityEngine;

public class RagdollGenerator : MonoBehaviour
{

    public GameObject ragDoll;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void GenerateRagdoll()
    {
        GameObject newRagdoll = Instantiate(ragDoll, transform.position, transform.rotation);
        Transform[] ragDollTransform = newRagdoll.GetComponentsInChildren<Transform>();
        Transform[] characterTransform = transform.GetComponentsInChildren<Transform>();

        // Nested search, ragdoll bones times character bones; a ragdoll bone with no same-named
        // match keeps its prefab pose.
        for (int i = 0; i < ragDollTransform.Length; i++)
        {
            for (int k = 0; k < characterTransform.Length; k++)
            {
                // The first character transform with an equal name wins; the break stops the inner
                // search there.
                if (characterTransform[k].name.CompareTo(ragDollTransform[i].name) == 0)
                {
                    ragDollTransform[i].position = characterTransform[k].position;
                    ragDollTransform[i].rotation = characterTransform[k].rotation;
                    break;
                }
            }
        }
        // Deactivated last, so the bone poses are read before the character is hidden.
        transform.gameObject.SetActive(false);
    }
}
