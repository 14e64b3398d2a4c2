/*
 * Fades a sprite's alpha along cos(time) until time passes PI. Since speed is PI times duration,
 * this takes 1/duration seconds.
 */
using UnityEngine;

public class YRSwipeBlinker : MonoBehaviour {

	UISprite sprite;
	float time;
	float speed;
	float maxTime;
	public YRSwipeBlinker(){

	}

	public void Init(UISprite sprite, float duration){
		this.sprite = sprite;
		this.time = 0;
		this.speed = Mathf.PI * duration;
	}


	public void Update(){
		if(time < Mathf.PI)  {
			time += speed * Time.deltaTime;
			sprite.alpha = Mathf.Cos(time);
		}

	}
}
