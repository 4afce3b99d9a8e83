/*
 * Runs the ordering sequence when a customer walks into the order zone: the customer plays an
 * order animation, and three seconds later an order and its timer are generated with a register
 * sound and dollar particles. After a further short wait the customer moves on to the order
 * window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class orderZoneScript : MonoBehaviour
{
    public static orderZoneScript instance;
    AudioSource source;
    public GameObject currentCustomer;
    [SerializeField] AudioSource register;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        source = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Starts ordering as soon as a customer enters; the customer is also remembered as the current
    /// customer.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.tag == "Customer")
        {
            StartCoroutine(CustomerOrderOperation(other));
            currentCustomer = other.transform.gameObject;
        }
    }

    IEnumerator CustomerOrderOperation(Collider other)
    {
        other.transform.GetComponent<Animator>().SetTrigger("Order");
        yield return new WaitForSeconds(3);

        burgerFarmManager.instance.GenerateOrder();
        orderTimerScript.instance.StartOrderTimer();
        register.Play();
        Instantiate(Resources.Load<GameObject>("Particles/Dollars"), register.transform.position, Quaternion.identity);

        source.Play();

        // Integer Random.Range excludes 4, so this wait is 2 or 3 seconds.
        yield return new WaitForSeconds(Random.Range(2, 4));

        other.GetComponent<burgerFarmCustomerScript>().ProceedToOrderWindow();
    }
}
