/*
 * Keeps the ordered track list and the current track for the player. addFile appends tracks and
 * makes the first one current when none is; setNext and setPrev step through the list with
 * wraparound, or pick a different random track when random mode is on. Positions come from walking
 * the linked list with getTrackIndex and ElementAt, so each lookup is linear in the track count.
 * delete removes a track and, if it was current, moves the selection on.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace WMAIO_MP3Player
{
    public class playList
    {
        LinkedList<track> _tracks;
        bool _useRandom;
        Random _rn;
        track _selected=null;
        public playList()
        {
            _tracks = new LinkedList<track>();
            this._rn = new Random();

        }
        public LinkedList<track> Tracks
        {
            get { return _tracks; }
        }

        public int getCount {
            get{return _tracks.Count;}
        }
        public void setTrackIndex(int index) {
            // ElementAt throws ArgumentOutOfRangeException for an index outside 0..Count-1.
            _selected = _tracks.ElementAt<track>(index);
        }
        public void addFile(string fileName) {
            _tracks.AddLast(new track(fileName));
            if (this._selected == null) _selected = _tracks.ElementAt<track>(0);
        }
        public void addFile(string[] fileNames)
        {
            // An empty array changes neither the list nor the selection.
            if (fileNames.Length > 0) {
                foreach (string s in fileNames) {
                    _tracks.AddLast(new track(s));
                }
                if (this._selected == null) _selected = _tracks.ElementAt<track>(0);
            }
        }
        /// <summary>
        /// Aktualny utwór
        /// </summary>
        public track currect { 
            get{return _selected;}
        }       

        public void setRandom(bool randomOn)
        {
            _useRandom = randomOn;
        }
        public void setPrev()
        {
            int szukanyIndeks;
            if (_tracks.Count > 0)
            {
                if (_useRandom) getNextRandom();
                else
                {
                    // Index 0 wraps to the last track, e.g. 0 becomes 2 with three tracks; a
                    // current track missing from the list gives Count - 1, also the last.
                    szukanyIndeks = getTrackIndex(this._selected) - 1;
                    if (szukanyIndeks < 0)
                    {
                        szukanyIndeks = _tracks.Count - 1;
                    }
                    this._selected = _tracks.ElementAt<track>(szukanyIndeks);
                }
            }else{
                _selected=null;
            }
        }
        public void setNext()
        {
            int szukanyIndeks;
            if (_tracks.Count > 0)
            {
                if (_useRandom) getNextRandom();
                else
                {
                    // The last index wraps to 0, e.g. 2 becomes 0 with three tracks; a missing
                    // current track gives Count + 1, which also wraps to 0.
                    szukanyIndeks = getTrackIndex(this._selected) + 1;
                    if (szukanyIndeks >= _tracks.Count)
                    {
                        szukanyIndeks = 0;
                    }
                    this._selected = _tracks.ElementAt<track>(szukanyIndeks);
                }
            }
            else {
                _selected = null;
            }
            
        }
        /// <summary>
        /// Matches the track itself, so each copy of a duplicate path has its own index; a missing
        /// track returns Count.
        /// </summary>
        private int getTrackIndex(track trackToFind)
        {
            int c = 0;
            foreach (track t in _tracks)
            {
                if (trackToFind == t) return c;
                c++;
            }
            return c;
        }
        public int getCurrectTrackNumber
        {
            // Zero-based; Player adds 1 for its n/total label.
            get{return getTrackIndex(this._selected) ;}
        }
        private void getNextRandom()
        {
            int t = this.getTrackIndex(this._selected);
            int c = t;
            // With one track the loop is skipped, so the same track stays selected, unless the
            // current one was deleted; otherwise it never repeats the current one.
            if(_tracks.Count>1 || t == _tracks.Count)
            while (t == c)
            {
                // Next's upper bound is exclusive, so c lies in 0..Count-1.
                c = this._rn.Next(0, _tracks.Count);
            }
            _selected = _tracks.ElementAt<track>(c);
        }
        public void delete(track trackToDelete) {
            if (_tracks.Count > 0) {
                
                // LinkedList.Remove drops the first node holding this same track, since track
                // defines no equality of its own.
                _tracks.Remove(trackToDelete);

                if (trackToDelete == _selected)
                {
                    if (_tracks.Count > 0)
                    {
                        // The removed track is no longer found, so in order mode setNext wraps to
                        // the first track; in random mode any remaining track may be picked.
                        this.setNext();
                    }
                    else {
                        _selected = null;
                    }
                }
            }
                
        }
    }
    
}
