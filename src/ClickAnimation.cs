/*
 * Flashes this object's grey material white in ClickEffect and a child TextMesh red in
 * ChangeColor, each reset by a delayed Invoke of the restoring method.
 */
using UnityEngine;




public class ClickAnimation : MonoBehaviour

{

	private Material material;

	



	TextMesh LevelText;

	void Start ()

	{

		material = GetComponent<Renderer>().material;

		DefaultSetting();

		

	}

	

	void DefaultSetting()

	{

		material.color = new Color(0.5f, 0.5f, 0.5f, 1);

	}

	

	void ClickEffect()

	{

		material.color = new Color(1, 1, 1, 1);

		// When time is almost frozen, the reset is scheduled with a near-zero delay instead of
		// 0.08 seconds.
		if(Time.timeScale < 0.00002f)

		{

			Invoke("DefaultSetting", 0.000001f); //Invoke() => 명령어가 호출되었다가 x 초후 다시 메인함수로 돌아가라, Time.timeScale = 0 => 시간정지일때 쓰임

		}

		else

		{

			Invoke("DefaultSetting", 0.08F);

		}

	}

	

	void ChangeColor()

	{

		gameObject.GetComponentInChildren<TextMesh>().color = Color.red;

		Invoke("ResetColor", 0.08F);

	}

	void ResetColor()

	{

		gameObject.GetComponentInChildren<TextMesh>().color = Color.white;

	}

}
