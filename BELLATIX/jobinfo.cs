using System;

namespace BELLATIX
{
    /// <summary>
    /// Record of one job's bookkeeping fields; the comment on each field gives its column name, its
    /// storage type and size, and its meaning. Every field is public and stays null or zero until
    /// the caller assigns it.
    /// </summary>
    public class jobinfo
    {
        public string job_id;       //job_id, (varchar64), 作業名
        public string run_id;       //run_id, (varchar64), 現在、実行中システム名
        public Int32 stat;          //stat, (long), ステータス
        public string prog;         //prog, (varchar64), 分析プログラム名
        public string created;      //created, (varchar28), yyyy/mm/dd
        public string tm_crea;      //tm_crea, (varchar128), 作業が作成された時刻
        public string user_id;      //user_id, (varchar64), ユーザーIDの文字列
        public string tm_open;      //tm_open, (varchar28), 最後に作業をオープンした時刻
        public Int32 job_slot;      //job_slot, (long), 作業分類スロット番号(0...9)
        public string job_path;     //job_path, (varchar128), 絶対パス(ジョブが作成されているパス)
        public string work_path;    //work_path, (varchar128), 作業パス(ジョブフォルダからの相対パス）
        public double vers;         //vers, (double), ソフトのバージョン
    }
}
