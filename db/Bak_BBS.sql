-- Empty forum post-backup database, built into site/system/#%23Bak_BBS_.asax (see EvviTor/EvviTor.csproj).
-- One row per post: board table number, post id, post body (SyvaZa.FramesAndBackup.cs Bak, Bak_Read, Bak_Del).
CREATE TABLE Bak_BBS (B1_TB INTEGER, B2_ID INTEGER, B2_19 TEXT);
