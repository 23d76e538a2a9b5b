using UnityEngine;
using System.Collections;

// On the points and trick name labels (ptsPrefab): once released, a label floats up and goes.
public class GuiTextScript : MonoBehaviour {

	public float Speed = 0.1f;
	public float LifeTime = 1.5f;

	public virtual void StartMoving () {
		StartCoroutine(MoveAway());
	}

	public virtual IEnumerator MoveAway () {
		float until = Time.time + LifeTime;
		while (Time.time < until) {
			transform.position += Vector3.up * Speed * Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
}
