/*
 * Moves the car from axis input each frame while GameController.isRunning is true. Forward speed
 * is scaled by boostSpeed, and also by grassSpeed while off the road. A countdown places one boost
 * arrow on a random inactive slot of boostArrows. Driving into that arrow adds 0.8 to boostSpeed
 * for 5 seconds, and afterwards boostSpeed drops back to 1. Grass triggers switch onRoad on enter
 * and exit.
 */
using System;
using UnityEngine;

public class Driver : MonoBehaviour
{
    [SerializeField] private float steerSpeed;
    [SerializeField] private float moveSpeed;
    [SerializeField] private float boostSpeed;
    [SerializeField] private float grassSpeed;
    [SerializeField] private float boostTimer;
    [SerializeField] private float timeTillBoost;
    public int boostSpawn;
    public GameObject[] boostArrows;
    public bool boostActive;

    [SerializeField] private bool onRoad;

    [SerializeField] private Sprite boostSprite;

    public GameController GameController;

    // Start is called before the first frame update
    void Start()
    {
        onRoad = true;
        boostActive = false;
        for (int i = 0; i < boostArrows.Length; i++)
        {
            boostArrows[i].SetActive(false);
            boostArrows[i].tag = "Untagged";
            boostArrows[i].gameObject.GetComponent<SpriteRenderer>().sprite = null;
            boostSpawn = -1;
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        

        if (GameController.isRunning == true)
        {

            

            if (boostActive == false && timeTillBoost > 0)
            {
                // Counts down only while no arrow is out; SpawnBoost resets it to 20 when it
                // places one.
                timeTillBoost -= 1 * Time.deltaTime;
            }

            if (boostActive == false && timeTillBoost <= 0)
            {
                timeTillBoost = 0;
                SpawnBoost();
            }

            if (boostTimer >= 0)
            {
                boostTimer -= 1 * Time.deltaTime;
            }

            // Once the boost ends, boostSpeed is pinned to 1 every frame, for example 1.8 back to
            // 1 after the 5 seconds.
            if (boostTimer <= 0)
            {
                boostSpeed = 1;
                boostTimer = 0;
            }


            // Steering is negated in Rotate, so a positive Horizontal axis turns clockwise about
            // Z; Translate moves along local Y, the car's up.
            float steerAmount = Input.GetAxis("Horizontal") * steerSpeed * Time.deltaTime;
            float moveAmount = Input.GetAxis("Vertical") * (moveSpeed * boostSpeed) * Time.deltaTime;


            if (onRoad == false)
            {
                // A grassSpeed of 0.5, for example, halves the move off road.
                moveAmount *= grassSpeed;
            }

            transform.Rotate(0, 0, -steerAmount);
            transform.Translate(0, moveAmount, 0);

        }


    }

    /// <summary>
    /// Leaving the grass sets onRoad to true. Leaving any other collider leaves it as it is.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Grass")
        {
            onRoad = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Boost")
        {
            boostSpeed += 0.8f;
            boostTimer = 5;
            // Clearing boostActive restarts the countdown that SpawnBoost set to 20.
            boostActive = false;
            boostArrows[boostSpawn].SetActive(false);
            boostArrows[boostSpawn].tag = "Untagged";
            boostArrows[boostSpawn].gameObject.GetComponent<SpriteRenderer>().sprite = null;
            boostSpawn = -1;
        }

        // Every trigger entry passes through here, but only a Grass tag changes onRoad.
        CheckIfOnRoad(other);
    }

    void CheckIfOnRoad(Collider2D other)
    {
        if (other.tag == "Grass")
        {
            onRoad = false;
            Debug.Log(onRoad);
        }
        else
        {
            Debug.Log(onRoad);
        }
    }

    void SpawnBoost()
    {
        Debug.Log("Boost Activated");
        // Uses the same random retry as the delivery spawns and needs an inactive arrow to finish.
        while (boostActive == false)
        {
            int randPoint = UnityEngine.Random.Range(0, boostArrows.Length);

            if (boostArrows[randPoint].activeSelf == false)
            {
                boostArrows[randPoint].SetActive(true);
                boostArrows[randPoint].tag = "Boost";
                boostArrows[randPoint].gameObject.GetComponent<SpriteRenderer>().sprite = boostSprite;
                boostActive = true;
                timeTillBoost = 20;
                boostSpawn = randPoint;
            }
        }
    }
}
