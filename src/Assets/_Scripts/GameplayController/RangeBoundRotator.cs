/*
 * Each frame, rotates this object around Z in proportion to how much the bound's width changed
 * since the last frame: speedScaler × change in Size.x × deltaTime. When the width is steady, it
 * does not rotate.
 */
using UnityEngine;

public class RangeBoundRotator : MonoBehaviour
{
    [SerializeField]
    private float speedScaler;

    [SerializeField]
    private RangeBound rangeBound;

    private float lastScale;

	void Start ()
    {
        lastScale = rangeBound.Size.x;

    }
	
	void Update ()
    {
        float scaleDif = rangeBound.Size.x - lastScale;
        
        transform.Rotate(0.0f, 0.0f, speedScaler * scaleDif * Time.deltaTime); 
        lastScale = rangeBound.Size.x;
    }
}
