/*
 * Integer rectangle stored by its edges; width and height are derived as right minus left and
 * bottom minus top.
 */
using UnityEngine;

public class UnityRect {
 public int left = 0;
 public int top = 0;
 public int right = 0;
 public int bottom = 0;

  public UnityRect() {

  }
  public void Start () {
  
  }

  public int width() {
    return right - left;
  }

  public int height() {
    return bottom - top;
  }
}
