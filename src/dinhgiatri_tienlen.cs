/*
 * Gives a number from 1 to 52 to each object tagged Player whose name is a cloned card name, and
 * sends that number through SendMessageUpwards to a giatrix method on the object or its parents.
 * Numbers rise with rank in the order 3 to 10, j, q, k, ac, 2, and within a rank with the suffix
 * order bich, nhep, ro, co. The value is 4 × rank position + suit position + 1, counting both
 * positions from 0. giatritoname maps the numbers back to the same names.
 */
using UnityEngine;

public class dinhgiatri_tienlen : MonoBehaviour

{
	public void giatri_tl( )
	{
		GameObject[] list_la;
		// Only active objects with the Player tag are found, so an object that is inactive or has
		// another tag gets no value.
		list_la = GameObject.FindGameObjectsWithTag("Player");
		
		foreach(GameObject go in list_la)
		{
			// A name must match exactly, including the (Clone) suffix Unity gives instantiated
			// copies, so an object with any other name is skipped.
			if (go.name=="3bich(Clone)")
			{
				// DontRequireReceiver lets the message pass without error when no component on the
				// object or its parents has giatrix.
				go.SendMessageUpwards("giatrix",1,SendMessageOptions.DontRequireReceiver);
			}

			if (go.name=="3nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",2,SendMessageOptions.DontRequireReceiver);
			}

			if (go.name=="3ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",3,SendMessageOptions.DontRequireReceiver);
			}

			if (go.name=="3co(Clone)")
			{
				go.SendMessageUpwards("giatrix",4,SendMessageOptions.DontRequireReceiver);
			}

			
			
			//4
			if (go.name=="4bich(Clone)")
			{
				// Rank 4 is second in the order, so its suits take 5 to 8: 4 × 1 + 0 + 1 = 5 for
				// bich.
				go.SendMessageUpwards("giatrix",5,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="4nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",6,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="4ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",7,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="4co(Clone)")
			{
				go.SendMessageUpwards("giatrix",8,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//5
			
			if (go.name=="5bich(Clone)")
			{
				// Rank 5 starts at 4 × 2 + 1 = 9, and its four suits take 9 to 12.
				go.SendMessageUpwards("giatrix",9,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="5nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",10,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="5ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",11,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="5co(Clone)")
			{
				go.SendMessageUpwards("giatrix",12,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//6
			if (go.name=="6bich(Clone)")
			{
				// Rank 6 takes 13 to 16, one block of four values per rank.
				go.SendMessageUpwards("giatrix",13,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="6nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",14,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="6ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",15,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="6co(Clone)")
			{
				go.SendMessageUpwards("giatrix",16,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//7
			
			if (go.name=="7bich(Clone)")
			{
				// Rank 7 takes 17 to 20, so value 18 is 7nhep.
				go.SendMessageUpwards("giatrix",17,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="7nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",18,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="7ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",19,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="7co(Clone)")
			{
				go.SendMessageUpwards("giatrix",20,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//8
			if (go.name=="8bich(Clone)")
			{
				go.SendMessageUpwards("giatrix",21,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="8nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",22,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="8ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",23,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="8co(Clone)")
			{
				go.SendMessageUpwards("giatrix",24,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//9
			
			if (go.name=="9bich(Clone)")
			{
				go.SendMessageUpwards("giatrix",25,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="9nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",26,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="9ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",27,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="9co(Clone)")
			{
				go.SendMessageUpwards("giatrix",28,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//10
			if (go.name=="10bich(Clone)")
			{
				// The ten is written 10 in the name, so its first character is 1, which the
				// combination checks read as rank 10.
				go.SendMessageUpwards("giatrix",29,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="10nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",30,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="10ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",31,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="10co(Clone)")
			{
				go.SendMessageUpwards("giatrix",32,SendMessageOptions.DontRequireReceiver);
			}
			

			
		//jack
			
			if (go.name=="jbich(Clone)")
			{
				// The face cards j, q and k follow ten, with values 33 to 44.
				go.SendMessageUpwards("giatrix",33,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="jnhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",34,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="jro(Clone)")
			{
				go.SendMessageUpwards("giatrix",35,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="jco(Clone)")
			{
				go.SendMessageUpwards("giatrix",36,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//qq
			if (go.name=="qbich(Clone)")
			{
				go.SendMessageUpwards("giatrix",37,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="qnhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",38,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="qro(Clone)")
			{
				go.SendMessageUpwards("giatrix",39,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="qco(Clone)")
			{
				go.SendMessageUpwards("giatrix",40,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//k
			if (go.name=="kbich(Clone)")
			{
				go.SendMessageUpwards("giatrix",41,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="knhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",42,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="kro(Clone)")
			{
				go.SendMessageUpwards("giatrix",43,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="kco(Clone)")
			{
				go.SendMessageUpwards("giatrix",44,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//AC
			
			
			if (go.name=="acbich(Clone)")
			{
				// The ace prefix is ac. When ranks are compared, only its first letter a is read,
				// and it counts as 14.
				go.SendMessageUpwards("giatrix",45,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="acnhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",46,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="acro(Clone)")
			{
				go.SendMessageUpwards("giatrix",47,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="acco(Clone)")
			{
				go.SendMessageUpwards("giatrix",48,SendMessageOptions.DontRequireReceiver);
			}
			
			
		
		//2
			if (go.name=="2bich(Clone)")
			{
				// Twos come last with 49 to 52, so in any numeric comparison a 2 is above every
				// other card.
				go.SendMessageUpwards("giatrix",49,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="2nhep(Clone)")
			{
				go.SendMessageUpwards("giatrix",50,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="2ro(Clone)")
			{
				go.SendMessageUpwards("giatrix",51,SendMessageOptions.DontRequireReceiver);
			}
			
			if (go.name=="2co(Clone)")
			{
				// 2co is the highest card, value 52. No branch matches an unrecognised name, and
				// the names all differ, so each object gets at most one message.
				go.SendMessageUpwards("giatrix",52,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
