/*
 * Letter pickups for the daily challenge word. A pickup named as one of six letter clones shows a
 * notification and plays the letter sound when sound effects are on. It then claims a slot in the
 * word, appends that slot's character to the stored picked-up word, redraws the word grid and
 * destroys itself. CollectLetters reads the letter from the pickup's mesh name and marks slots in
 * the generator's isLetterBoxFilled array, which all letters share.
 */
using UnityEngine;

[RequireComponent(typeof(AppearanceProbability))]
[RequireComponent(typeof(AppearanceRules))]
public class DailyChallengeLetter : CollidableObject
{
    /// <summary>
    /// The six name branches below run identical steps; an object whose name matches none of them
    /// does nothing and is not destroyed.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        string dailyChallengeword = GameManager.instance.GetDailyChallengeWord();

        if (this.name == "21_Letter1(Clone)")
        {
            GUIManager.instance.ShowDailyChallengeNotification();
            if (DataManager.instance.getSFXState() == true)
            {
                AudioManager.instance.playSoundEffect(SoundEffects.Letters, 0);
            }

            // CollectLetters runs before the append because its index picks the appended
            // character; on -1 the pickup is destroyed and the stored word and grid stay
            // unchanged.
            int index = CollectLetters();
            if (index < 0) { DestroyObject(this.gameObject); return; }
            // The character comes from the claimed slot, so letters are stored in the order they
            // are collected, not in slot order.
            DataManager.instance.SetActiveDailyChallengePickedUpWord(DataManager.instance.GetActiveDailyChallengePickedUpWord() + dailyChallengeword[index]);
            UpdateDailyChallengeText(InfiniteObjectGenerator.instance.DailyChallengeGrid, dailyChallengeword, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            DestroyObject(this.gameObject);
        }
        else if (this.name == "21_Letter2(Clone)")
        {
            GUIManager.instance.ShowDailyChallengeNotification();
            if (DataManager.instance.getSFXState() == true)
            {
                AudioManager.instance.playSoundEffect(SoundEffects.Letters, 0);
            }

            int index = CollectLetters();
            if (index < 0) { DestroyObject(this.gameObject); return; }
            DataManager.instance.SetActiveDailyChallengePickedUpWord(DataManager.instance.GetActiveDailyChallengePickedUpWord() + dailyChallengeword[index]);
            UpdateDailyChallengeText(InfiniteObjectGenerator.instance.DailyChallengeGrid, dailyChallengeword, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            DestroyObject(this.gameObject);
        }
        else if (this.name == "21_Letter3(Clone)")
        {
            GUIManager.instance.ShowDailyChallengeNotification();
            if (DataManager.instance.getSFXState() == true)
            {
                AudioManager.instance.playSoundEffect(SoundEffects.Letters, 0);
            }

            int index = CollectLetters();
            if (index < 0) { DestroyObject(this.gameObject); return; }
            DataManager.instance.SetActiveDailyChallengePickedUpWord(DataManager.instance.GetActiveDailyChallengePickedUpWord() + dailyChallengeword[index]);
            UpdateDailyChallengeText(InfiniteObjectGenerator.instance.DailyChallengeGrid, dailyChallengeword, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            DestroyObject(this.gameObject);
        }
        else if (this.name == "21_Letter4(Clone)")
        {
            GUIManager.instance.ShowDailyChallengeNotification();
            if (DataManager.instance.getSFXState() == true)
            {
                AudioManager.instance.playSoundEffect(SoundEffects.Letters, 0);
            }

            int index = CollectLetters();
            if (index < 0) { DestroyObject(this.gameObject); return; }
            DataManager.instance.SetActiveDailyChallengePickedUpWord(DataManager.instance.GetActiveDailyChallengePickedUpWord() + dailyChallengeword[index]);
            UpdateDailyChallengeText(InfiniteObjectGenerator.instance.DailyChallengeGrid, dailyChallengeword, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            DestroyObject(this.gameObject);
        }
        else if (this.name == "21_Letter5(Clone)")
        {
            GUIManager.instance.ShowDailyChallengeNotification();
            if (DataManager.instance.getSFXState() == true)
            {
                AudioManager.instance.playSoundEffect(SoundEffects.Letters, 0);
            }

            int index = CollectLetters();
            if (index < 0) { DestroyObject(this.gameObject); return; }
            DataManager.instance.SetActiveDailyChallengePickedUpWord(DataManager.instance.GetActiveDailyChallengePickedUpWord() + dailyChallengeword[index]);
            UpdateDailyChallengeText(InfiniteObjectGenerator.instance.DailyChallengeGrid, dailyChallengeword, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            DestroyObject(this.gameObject);
        } else if (this.name == "21_Letter6(Clone)")
        {
            GUIManager.instance.ShowDailyChallengeNotification();
            if (DataManager.instance.getSFXState() == true)
            {
                AudioManager.instance.playSoundEffect(SoundEffects.Letters, 0);
            }

            int index = CollectLetters();
            if (index < 0) { DestroyObject(this.gameObject); return; }
            DataManager.instance.SetActiveDailyChallengePickedUpWord(DataManager.instance.GetActiveDailyChallengePickedUpWord() + dailyChallengeword[index]);
            UpdateDailyChallengeText(InfiniteObjectGenerator.instance.DailyChallengeGrid, dailyChallengeword, DataManager.instance.GetActiveDailyChallengePickedUpWord());
            DestroyObject(this.gameObject);
        }
    }

    /// <summary>
    /// Hides every label under the grid's first child, then shows the first completeWord.Length
    /// labels with the daily word's letters in the tint colour and recolours the ones picked up.
    /// The first child needs at least that many labels.
    /// </summary>
    private void UpdateDailyChallengeText(UIGrid goGrid, string completeWord, string pickedUpWord)
    {
        GUIManager.instance.DailyChallengeComplete_text.gameObject.SetActive(false);
        string dailyChallengeWord = GameManager.instance.GetDailyChallengeWord();
        for (int i = 0; i < goGrid.transform.GetChild(0).childCount; i++)
        {
            goGrid.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < completeWord.Length; i++)
        {
            goGrid.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
            UILabel currentLabel = goGrid.transform.GetChild(0).GetChild(i).GetComponent<UILabel>();
            currentLabel.text = dailyChallengeWord[i].ToString();
            currentLabel.color = GUIManager.instance.DailyChallengePanelObj.GetComponent<DailyChallengePanel>().m_TintColor;
            currentLabel.effectStyle = UILabel.Effect.None;       
        }//for-static-word

        // The inner grid is enabled with a fixed 90-unit cell width before Reposition lays out the
        // shown labels.
        goGrid.transform.GetChild(0).GetComponent<UIGrid>().enabled = true;
        goGrid.transform.GetChild(0).GetComponent<UIGrid>().cellWidth = 90f;
        for (int pickedUpWordIndex = 0; pickedUpWordIndex < pickedUpWord.Length; pickedUpWordIndex++)
        {
            for (int completeWordIndex = 0; completeWordIndex < completeWord.Length; completeWordIndex++)
            {
                UILabel currentLabel = goGrid.transform.GetChild(0).GetChild(completeWordIndex).GetComponent<UILabel>();
                // A label is highlighted only when the picked-up character at the same position
                // matches it. With word CAKE, picked-up CA lights slots 0 and 1, while AC,
                // collected in the other order, lights none.
                if (pickedUpWord[pickedUpWordIndex] == completeWord[completeWordIndex] && pickedUpWordIndex == completeWordIndex)
                {

                    currentLabel.color = GUIManager.instance.DailyChallengePanelObj.GetComponent<DailyChallengePanel>().m_LetterColor;
                    currentLabel.effectStyle = UILabel.Effect.Shadow;                    
                }
            }
        }

        goGrid.transform.GetChild(0).GetComponent<UIGrid>().Reposition();
        goGrid.Reposition();
        GUIManager.instance.DailyChallenge_CalenderIcon.SetActive(true);
        // Completion is judged by length alone: once as many letters are picked up as the word
        // has, the completion panel is requested.
        if (dailyChallengeWord.Length == pickedUpWord.Length)
        {
            GUIManager.instance.waitforDailyChallengeCompletePanel();
        }
    }

    /// <summary>
    /// Returns the first unfilled slot holding this pickup's letter, marks it filled and adds one
    /// to the stored daily letter count; returns -1 and changes nothing when no such slot remains.
    /// </summary>
    int CollectLetters()
    {        
        string dailyChallengeWord = GameManager.instance.GetDailyChallengeWord();
        string currentLetter = this.gameObject.GetComponent<MeshFilter>().mesh.name;
        // The letter is the single character at index 17 of the mesh name, so each letter mesh
        // name must be at least 18 characters long or Substring throws.
        currentLetter = currentLetter.Substring(17, 1);
        // -1 when no unfilled slot holds this letter; the pickup then changes nothing.
        int letterIndex = -1;

        // With word BALL and slot 2 already filled, an L pickup skips slot 2 and claims slot 3; a
        // third L finds no free slot and yields -1.
        for (int i = 0; i < dailyChallengeWord.Length; i++)
        {
            if (dailyChallengeWord[i] == currentLetter[0] && InfiniteObjectGenerator.instance.isLetterBoxFilled[i] == false)
            {
                letterIndex = i;
                DataManager.instance.SetDailyLettersCount(DataManager.instance.GetDailyLettersCount() + 1);
                break;
            }
        }

        if (letterIndex >= 0)
            InfiniteObjectGenerator.instance.isLetterBoxFilled[letterIndex] = true;
        return letterIndex;
    }
}
