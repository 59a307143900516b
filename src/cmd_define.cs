/*
 * Numeric ids for client-server messages, result codes and attribute-change kinds.
 */
using UnityEngine;


enum EM_CSCOMMAND
{
    CSCOMMAND_START = 10000,

    /// <summary>
    /// Members count up from 10000, so C2S_TICKREQ is 10001; inserting a member shifts every later
    /// id.
    /// </summary>
    C2S_TICKREQ,

    C2S_LOGINREQ,
    S2C_LOGINACK,

    C2S_CREATEROLEREQ,
    S2C_CREATEROLEACK,

    C2S_RUNENDREQ,
    C2S_MODIFYCARDREQ,
    C2S_MODIFYACHIEVEREQ,
    S2C_MODIFYATTRIBUTENTF,

    C2S_RANKREQ,
    S2C_RANKACK,

    C2S_SENDMAILREQ,
    S2C_SENDMAILACK,

    C2S_READMAILREQ,
    S2C_READMAILACK,

    C2S_MAILREQ,
    S2C_MAILNTF,

    S2C_MALLBUYACK,

    CSCOMMAND_END
};

enum ERROR_RESULT
{
    Success = 0,
};

enum EM_SSMODIFY_ATTRIBUTE
{
    CHANGE_EXP = 1,
    CHANGE_LEVEL = 2,
    CHANGE_GMONEY = 3,
    CHANGE_MONEY = 4,
    CHANGE_SCORE = 5,
    CHANGE_SKILL = 6,
};
