/*
 * Steps or sets a status from 1 to 4 and plays the clip named after the object and status, acting
 * only on the call that makes counter 1.
 */
using UnityEngine;

public class RadioPokerBlocks : MonoBehaviour {

	public int counter;
	public int status = 1;

	public void setStatus(){

		counter++;

		if(counter==1){
			if(status<4){
				status++;
			}else if(status==4){
				status = 1;
			}
			transform.GetComponent<Animation>().Play(transform.name+"_"+status);
		}else if(counter>10){
			counter = 2;
		}
	}

	public void setStatus(int status){

		counter++;

		if(this.status != status && counter==1){
			this.status = status;
			transform.GetComponent<Animation>().Play(transform.name+"_"+this.status);
		}else if(this.status != status && counter<10){
			counter = 2;
		}
	}
}
