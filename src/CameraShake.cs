/*
 * Shakes the object it sits on. After ShakeStart, each Update offsets the position saved in Start
 * by random amounts within the given ranges until the elapsed real time passes the timer, then
 * restores that position. Time comes from realtimeSinceStartup, so Time.timeScale does not affect
 * the shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    float count;
    /// <summary>
    /// 前フレームの時間
    /// </summary>
    float prev_realtime;
	Vector3 temp;

    public float shakeTimer = 0.1f;
    public float shakeRangeX = 1.0f;
    public float shakeRangeY = 1.0f;

    void Start()
    {
		temp = transform.position;
		// Starting above the timer means no shake until ShakeStart resets count.
		count = shakeTimer + 1.0f;
    }

    void Update()
	{
		if (count <= shakeTimer)
        {
            float deltaTime = RealdeltaTime();
            count += deltaTime;
			float x = Random.Range (-shakeRangeX, shakeRangeX);
			float y = Random.Range (-shakeRangeY, shakeRangeY);
			transform.position = new Vector3 (temp.x + x, temp.y + y, temp.z);
		} else if (transform.position != temp) {
			transform.position = temp;
		}
	}

	public void ShakeStart(float timer, float rangeX, float rangeY)
	{
		shakeTimer = timer;
		shakeRangeX = rangeX;
		shakeRangeY = rangeY;
		count = 0.0f;
        prev_realtime = 0.0f; // 一フレーム目は0になる
    }
	
    /// <summary>
    /// 遅延なく取得できる deltaTime
    /// </summary>
    float RealdeltaTime()
    {
        // A zero value marks the first frame after ShakeStart, which then yields a delta of 0.
        if (prev_realtime == 0)
        {
            prev_realtime = Time.realtimeSinceStartup;
        }
        float deltaTime = Time.realtimeSinceStartup - prev_realtime;
        prev_realtime = Time.realtimeSinceStartup;
        return deltaTime;
    }
}
