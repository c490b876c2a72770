/*
 * Scrolls a news ticker from x 1200 to x -1400 at speedOfNews units per second. Once the text
 * passes the left edge, scrolling stops and resets to the right, and each later frame calls
 * DisplayNews until it dequeues an item. DisplayNews joins up to two queued headlines into the
 * text and re-enables scrolling only when it took at least one.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class Newsfeed : MonoBehaviour
{
		private Text textNews;
		public int speedOfNews;
		Queue newsQueue = new Queue ();

		float scrollX = MaxX;
		const float MaxX = 1200f;
		const float MinX = -1400f;
		public bool canScroll = true;

		public void QueueNews (NewsItem item)
		{
				newsQueue.Enqueue (item);
		}

		void Start ()
		{
				textNews = GetComponent<Text> ();
		}

		void Update ()
		{
				// Example: at speedOfNews 200 a full pass of 2600 units takes 13 seconds.
				if (scrollX > MinX && canScroll) {
						textNews.transform.localPosition = new Vector3 (scrollX, textNews.transform.localPosition.y, 0);
						scrollX -= (Time.deltaTime) * speedOfNews;
				} else 
						if (scrollX <= MinX && canScroll) {
								canScroll = false;
								scrollX = MaxX;
						} else if (!canScroll) {
								DisplayNews ();
						}
		}

		void DisplayNews ()
		{
				string newsText = "";
				int max = 2;
				try {
						// Peek on an empty queue throws, and the empty catch ends the loop there.
						while (newsQueue.Peek () != null) {
								newsText += ((NewsItem)newsQueue.Dequeue ()).Format () + "        ";
								canScroll = true;

								if (--max == 0) {
										break;
								}
						}
				} catch (Exception) {
						
				}
        
				// With nothing queued the text becomes empty and canScroll stays false, so the
				// check repeats every frame.
				textNews.text = newsText;
		}
}
