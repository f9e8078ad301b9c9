/*
 * Adds no behaviour of its own, so it keeps only what the Structure base gives it.
 */
using UnityEngine;

public class EmptyStructure : Structure {

}
