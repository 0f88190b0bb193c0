using UnityEngine;

public class CoinCollector : MonoBehaviour {

    private AudioSource coinSound;

	// Use this for initialization
	void Start () {
        // Returns null without an AudioSource, and OnTriggerEnter then fails reading clip.
        coinSound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider collider)
    {
        Debug.LogError(coinSound);
        // PlayClipAtPoint plays on a separate temporary object, so the sound outlives this pickup
        // after Destroy below.
        AudioSource.PlayClipAtPoint(coinSound.clip, transform.position, coinSound.volume);
        Destroy(gameObject);
    }
}
