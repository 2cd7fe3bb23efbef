/*
 * Runs a pickup-and-drop loop on a shared pool of spawn points. ResetDelivery hides every point,
 * then turns one random inactive point into the package and another into the customer by setting
 * each one's tag and sprite. Entering the package trigger sets hasPackage and hides that point.
 * Entering the customer trigger while carrying calls Timer.AddTime and GameController.AddScore,
 * then resets to a new pair. The two index fields record which pool slot holds each role, or -1
 * when none does.
 */
using UnityEngine;

public class Delivery : MonoBehaviour
{
    [SerializeField] private float pickupDelay = 0.5f;

    [SerializeField] private bool hasPackage;
    private bool activePackage;
    private bool activeCustomer;

    public GameObject[] spawnPoints;

    [SerializeField] private Sprite packageSprite;
    [SerializeField] private Sprite customerSprite;

    public int activePackageSpawn;
    public int activeCustomerSpawn;

    public Timer Timer;
    public GameController GameController;

    // Start is called before the first frame update
    public void Start()
    {
        ResetDelivery();
    }

    void SpawnNewPackage()
    {

        if (activePackage == false)
        {
            // Retries random indices until one lands on an inactive point, so the pool must hold
            // at least one inactive point for the loop to end.
            while (activePackage == false)
            {
                int randPoint = Random.Range(0, spawnPoints.Length);

                if (spawnPoints[randPoint].activeSelf == false)
                {
                    spawnPoints[randPoint].SetActive(true);
                    spawnPoints[randPoint].tag = "Package";
                    spawnPoints[randPoint].gameObject.GetComponent<SpriteRenderer>().sprite = packageSprite;
                    activePackage = true;
                    activePackageSpawn = randPoint;

                }
            }
        }
    }

    void SpawnNewCustomer()
    {
        if (activeCustomer == false)
        {
            while (activeCustomer == false)
            {
                int randPoint = Random.Range(0, spawnPoints.Length);

                if (spawnPoints[randPoint].activeSelf == false)
                {
                    spawnPoints[randPoint].SetActive(true);
                    spawnPoints[randPoint].tag = "Customer";
                    spawnPoints[randPoint].gameObject.GetComponent<SpriteRenderer>().sprite = customerSprite;
                    activeCustomer = true;
                    activeCustomerSpawn = randPoint;
                }
            }
        }
    }

    void ResetDelivery()
    {
        hasPackage = false;
        activePackage = false;
        activeCustomer = false;
        activePackageSpawn = -1;
        activeCustomerSpawn = -1;

        // Every point is hidden first, so the spawn loops below can choose from the whole pool.
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            spawnPoints[i].SetActive(false);
            spawnPoints[i].tag = "Package";
            spawnPoints[i].gameObject.GetComponent<SpriteRenderer>().sprite = null;
        }

        // The package spawns first, so the customer loop sees that point as active and skips it,
        // which keeps the two roles on different points.
        SpawnNewPackage();
        SpawnNewCustomer();
    }

    // Update is called once per frame
    public void Update()
    {
    }

    

    private void OnCollisionEnter2D(Collision2D other)
    {
        
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        // Pickup hides the point but leaves activePackage true, so no second package appears until
        // ResetDelivery runs.
        if (other.tag == "Package" && hasPackage == false)
        {
            hasPackage = true;
            spawnPoints[activePackageSpawn].SetActive(false);
            activePackageSpawn = -1;
        }
        if (other.tag == "Customer" && hasPackage == true)
        {
            hasPackage = false;
            spawnPoints[activeCustomerSpawn].SetActive(false);
            activeCustomerSpawn = -1;
            Timer.AddTime();
            GameController.AddScore();
            // Clears both flags and respawns a fresh package and customer.
            ResetDelivery();
        }

    }
}
