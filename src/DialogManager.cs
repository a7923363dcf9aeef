/*
 * Steps through an array of texts one at a time, handing each to the text writer. From the
 * writer's callback it moves on by itself unless the constructor's blocked flag is set or the
 * current index is listed in mBlockedIndexes. Start marks the dialog as started and shows the
 * first text. Once the index passes the last text, Advance and AdvanceKey set IsFinished and clear
 * the writer. mIsBlocked makes Advance do nothing while a text is still being written, but
 * AdvanceKey clears it and forces the next step.
 */
using System;
using System.Linq;

public class DialogManager {
    private bool mIsStarted;
    private bool mIsFinished;
    private bool mIsBlocked;
    private bool blocked;
    /// <summary>
    /// Starts at -1 so the first increment shows text 0.
    /// </summary>
    private int mCurrentIndex = -1;

    private string[] mTexts;
    private int[] mBlockedIndexes;
    private TextWriter mTextWriter;

    public DialogManager(string[] texts, int[] blockedIndexes, TextWriter textWriter, bool blocked = false) {
        mTexts = texts;
        mBlockedIndexes = blockedIndexes;
        mTextWriter = textWriter;
        this.blocked = blocked;
    }

    private string CurrentText { get { return mTexts[mCurrentIndex]; } }
    public int CurrentIndex { get { return mCurrentIndex; } }
    public bool IsStarted { get { return mIsStarted; } }
    public bool IsFinished { get { return mIsFinished; } }

    public void Start() {
        mIsStarted = true;
        this.Advance();
    }
    
    public void AdvanceKey() {
        mIsBlocked = false;
        mTextWriter.remove();
        mCurrentIndex++;
        if(mCurrentIndex >= mTexts.Length) {
            mIsFinished = true;
            mTextWriter.remove();
        } else {
            mTextWriter.write(CurrentText, .1f, 2f, delegate() {
                mIsBlocked = false;
                if(!blocked) {
                    // A null list lets every text chain on; with {2}, the chain halts after text 2
                    // until Advance or AdvanceKey is called.
                    if(mBlockedIndexes == null || !mBlockedIndexes.Contains(CurrentIndex)) {
                        mTextWriter.remove();
                        Advance();
                    }
                }
            });
        }
    }
	
    public void Advance() {
        if(!mIsBlocked) {
            mCurrentIndex++;
            if(mCurrentIndex >= mTexts.Length) {
                mIsFinished = true;
                mTextWriter.remove();
            } else {
                mIsBlocked = true;
                mTextWriter.write(CurrentText, .1f, 2f, delegate() {
                    mIsBlocked = false;
                    if(!blocked) {
                        if(mBlockedIndexes == null || !mBlockedIndexes.Contains(CurrentIndex)) {
                            mTextWriter.remove();
                            Advance();
                        }
                    }
                });
            }
        }
    }
}
