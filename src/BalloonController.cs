/*
 * Moves this driver transform across the horizontal plane from camera-relative input and sets its
 * height on a sine bob, then has the visible balloon chase it with a lerp. A damping helper
 * follows the balloon with a smoothed, accelerating velocity and holds a fixed height below it.
 * The look-basket is placed a fixed distance from the balloon toward that helper and rotated to
 * hang from the balloon. Update runs these steps in order, so each follower reads positions
 * already moved this frame.
 */
using UnityEngine;

public class BalloonController : MonoBehaviour
{
    public float balloonSpeed = 3.0f;
    public Transform balloon;
    private Transform dampingHelper;
    public Transform lookBasket;
    public float bobSpeed, bobAmplitude, tiltHeight;
    public float lerpSpeed = 10f;
    public float force = 10f;
    public float acc = 1.5f;
    public float heightDifference = 1f;
    public float heightDifference2 = 1f;
    public Transform[] ropeA, ropeB, ropeC, ropeD;
    public float height;
    public float testLerp = 10f;
    public Vector3 testOffset;
    private Vector3 basketVelocity;

    void Start()
    {
        // The helper is created at runtime with no parent, so it moves purely in world space.
        dampingHelper = new GameObject("dampingHelper").transform;
        // Balloon and basket are detached so they do not inherit this transform's motion;
        // otherwise the lerps below would chase targets that already move with them.
        balloon.transform.parent = null;
        lookBasket.transform.parent = null;
    }

    void Ropes()
    {
        // Each rope aims its first segment at its second, so every rope array needs at least two
        // elements.
        ropeA[0].LookAt(ropeA[1]);
        ropeB[0].LookAt(ropeB[1]);
        ropeC[0].LookAt(ropeC[1]);
        ropeD[0].LookAt(ropeD[1]);
    }

    void Update()
    {
        Ropes();
        var velocity = GetControlledVelocity();
        RotateBalloon();

        var newpos = transform.position + (velocity * Time.deltaTime * balloonSpeed);
        // Height is set outright rather than accumulated: bobAmplitude 0.5 with height 10 keeps y
        // between 9.5 and 10.5.
        newpos.y = bobAmplitude * Mathf.Sin(bobSpeed * Time.time) + height;
        transform.position = newpos;
        // With lerpSpeed 10 at 60 fps the factor is about 0.17, so the balloon closes roughly a
        // sixth of the gap each frame.
        balloon.position = Vector3.Lerp(balloon.position, transform.position, Time.deltaTime * lerpSpeed);
        BasketFollow(dampingHelper, balloon);
        lookBasket.position = NormalizeDistance(dampingHelper.position, balloon.position, heightDifference);
        var targetRotation = Quaternion.LookRotation((lookBasket.position - (balloon.position + testOffset)), lookBasket.forward);
        // Adds a -90 degree pitch about x on top of the look rotation.
        targetRotation *= Quaternion.Euler(new Vector3(-90f, 0, 0));
        lookBasket.rotation = Quaternion.Lerp(lookBasket.rotation, targetRotation, Time.deltaTime * testLerp);
    }



    Vector3 GetControlledVelocity()
    {
        InputController.GetInputObjects(out InputController playerInput, out Rewired.Player rewiredPlayer);
        float verticalInput = playerInput.VerticalAxis(rewiredPlayer);
        float horizontalInput = playerInput.HorizontalAxis(rewiredPlayer);
        var tempVl = Camera.main.transform.forward * verticalInput;
        var moveVl = Camera.main.transform.right * horizontalInput + tempVl;
        // Zeroing y before normalizing keeps diagonal input as fast as straight input; zero input
        // stays zero.
        moveVl.y = 0;
        moveVl.Normalize();
        return moveVl;
    }


    void RotateBalloon()
    {
        // The balloon faces a point tiltHeight above the driver, so its lag behind the driver
        // shows as a tilt.
        balloon.transform.rotation = Quaternion.LookRotation((transform.position + (Vector3.up * tiltHeight)) - balloon.position, balloon.up);
    }

    Vector3 NormalizeDistance(Vector3 controller, Vector3 target, float magnitude)
    {
        var relative = controller - target;
        relative.Normalize();

        target += relative * magnitude;

        return target;
    }

    void BasketFollow(Transform f, Transform target)
    {
        var flyerPos = f.position;
        var r = target.position - flyerPos;
        // LerpUnclamped overshoots when deltaTime * acc exceeds 1, for example on long frames.
        basketVelocity = Vector3.LerpUnclamped(basketVelocity, r, Time.deltaTime * acc);
        flyerPos += basketVelocity * Time.deltaTime * force;
        // Height is pinned to the target rather than smoothed, so only horizontal motion lags.
        flyerPos.y = target.position.y - heightDifference2;
        f.position = flyerPos;
    }

}
